using UnityEngine;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour
{
	public int score;
	public int scorePerSpark = 1;
	public int sparkAmount;
	// Kills per map (forest, cave, mountain). They go on from the saved totals, which UserScript.SetTotalKillCount
	// overwrites with this list.
	public List<int> totalKilledEnemyList;
	public float totalResponseTimeInCurWave;

	void Awake ()
	{
		totalKilledEnemyList = new List<int> { PlayerPrefs.GetInt ("TotalKillCount_Forest"), PlayerPrefs.GetInt ("TotalKillCount_Cave"), PlayerPrefs.GetInt ("TotalKillCount_Mountain") };
	}

	public int GetScore ()
	{
		return score;
	}

	public void CollectedSpark ()
	{
		sparkAmount++;
		score += scorePerSpark;
	}
}
