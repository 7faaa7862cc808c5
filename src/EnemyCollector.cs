using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// The active enemies, and those of them that show in the camera's view, as of this frame.
public class EnemyCollector : MonoBehaviour
{
	public List<Enemy> enemiesInGame;
	public List<Enemy> enemiesInBounds;

	void Update ()
	{
		enemiesInGame = FindObjectsOfType<Enemy> ().ToList ();
		Vector3 min = Camera.main.ScreenToWorldPoint (Vector3.zero);
		Vector3 max = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0f));
		enemiesInBounds = enemiesInGame.Where (val => {
			Bounds bounds = val.bodyMeshRenderer.bounds;
			return bounds.max.x >= min.x && bounds.min.x <= max.x && bounds.max.y >= min.y && bounds.min.y <= max.y;
		}).ToList ();
	}
}
