// Stand-in for the Unity engine (the game's engine, not available here): MonoBehaviour and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityPlayer.StartRoutine(this, routine, null); }

        // Finds the method by name, private ones too.
        public Coroutine StartCoroutine(string methodName)
        {
            // Only methods without parameters are found here, while Unity's string form also
            // passes one argument.
            var m = UnityPlayer.Method(GetType(), methodName, 0);
            if (m != null) return UnityPlayer.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName) { UnityPlayer.StopRoutines(this, methodName); }
        public void StopAllCoroutines() { UnityPlayer.StopRoutines(this, null); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool finished, stopped;
        internal Coroutine waiter;
    }
}
