// Stand-in for the Game Center leaderboard manager: (name, score) lists that stay empty unless a test fills them.
using System.Collections.Generic;
using UnityEngine;

public class GameKitManager : MonoBehaviour
{
    public List<KeyValuePair<string, string>> GlobalNameAndScores = new List<KeyValuePair<string, string>>();
    public List<KeyValuePair<string, string>> FriendsNameAndScores = new List<KeyValuePair<string, string>>();
}
