using UnityEngine;
using System.Linq;

public class ExplosionManager : MonoBehaviour
{
	// The enemies whose body centre lies within radius of the character (in 2D) explode, but not the one the
	// character is in (the frost spares it too), so the blast can go off from it.
	public void ExplodeEnemiesInArea (float radius)
	{
		Vector3 center = Accessor.Character.transform.position;
		foreach (Enemy enemy in Accessor.EnemyCollector.enemiesInGame.ToList ()) {
			Vector3 pos = enemy.RelocateExplodeParticles ();
			pos.z = center.z;
			if (Vector3.Distance (pos, center) <= radius && enemy != Accessor.CharacterScript._curParentEnemy)
				enemy.Explode ();
		}
	}
}
