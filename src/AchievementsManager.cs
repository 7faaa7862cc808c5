using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour
{
	// Progress of each achievement by name, kept by whatever advances it.
	public Dictionary<string, int> achievementProgress = new Dictionary<string, int>();

	public void SaveCurAchievementStateToPlayerPrefs()
	{
		foreach (KeyValuePair<string, int> achievement in achievementProgress)
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("Achievement_" + achievement.Key, achievement.Value);
		}
	}
}
