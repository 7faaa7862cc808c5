using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// What the enemy spawner would read; the spawner and enemy AI are not part of the game code here.
public class EnemyManager : MonoBehaviour
{
	public List<EnemyNameEnum> availableEnemies;
	public float extraResponseTime;
	public int waveCount;
	public bool isBossWave;

	// The enemies the waves can send: those the player owns that live on the current map (every one of the map's
	// enemies, whatever the kills that unlock it).
	public void SetAvailableEnemiesForCurMap ()
	{
		availableEnemies = Accessor.UserScript.ownedMonomonsList.Intersect (EnemyXMLParser.GetUnlockedEnemyNameList (int.MaxValue, Accessor.MapManagerScript.curMap)).ToList ();
	}

	public void NewWave (bool isBossWave)
	{
		waveCount++;
		this.isBossWave = isBossWave;
	}
}
