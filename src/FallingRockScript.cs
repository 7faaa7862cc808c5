using UnityEngine;

// A falling rock; the boss's reaction to a hit is not part of the game code here.
public class FallingRockScript : MonoBehaviour
{
	public int bossHitCount;

	public void HitBoss ()
	{
		bossHitCount++;
	}
}
