using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Draws the obstacles of a wave for the obstacle spawner (not part of the game code here) to place.
public class ObstacleManager : MonoBehaviour
{
	public float oneLotteryInterval;
	public float delayTimeInterval;
	public int waveCount;
	public List<ObstacleType> drawnObstacles;

	public void NewWave ()
	{
		waveCount++;
		drawnObstacles.Clear ();
		StopAllCoroutines ();
		StartCoroutine (Lottery ());
	}

	// After delayTimeInterval, one of the unlocked obstacles is drawn every oneLotteryInterval.
	private IEnumerator Lottery ()
	{
		yield return new WaitForSeconds (delayTimeInterval);
		List<ObstacleType> unlocked = Accessor.UserScript.unlockedObstacles;
		while (true) {
			if (unlocked.Count > 0)
				drawnObstacles.Add (unlocked [Utilities.NextInt (0, unlocked.Count)]);
			yield return new WaitForSeconds (oneLotteryInterval);
		}
	}
}
