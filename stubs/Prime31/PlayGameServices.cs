// Stand-in for Prime31's Google Play games plug-in: an in-memory sign-in that keeps the scores sent while signed in.
using System.Collections.Generic;

namespace Prime31
{
    public static class PlayGameServices
    {
        static bool _signedIn;
        public static List<KeyValuePair<string, long>> submittedScores = new List<KeyValuePair<string, long>>();

        public static bool isSignedIn()
        {
            return _signedIn;
        }

        public static void authenticate()
        {
            _signedIn = true;
        }

        public static void signOut()
        {
            _signedIn = false;
        }

        // The tag is Play games' score metadata; nothing here reads it.
        public static void submitScore(string leaderboardId, long score, string tag)
        {
            if (_signedIn)
                submittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
        }
    }
}
