using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Keeps the collectables in game and collects those under a press.
public class CollectableCollector : MonoBehaviour
{
	public List<ICollectable> allCollectablesInGame = new List<ICollectable> ();

	public void RemoveCollectableFromGame (ICollectable collectable)
	{
		allCollectablesInGame.Remove (collectable);
	}

	void Update ()
	{
		if (!Input.GetMouseButtonDown (0))
			return;
		Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Tested in 2D (the point takes each renderer's depth), on a copy since collecting removes from the list.
		foreach (ICollectable collectable in allCollectablesInGame.ToList ()) {
			Bounds bounds = collectable.transformRenderer.bounds;
			point.z = bounds.center.z;
			if (bounds.Contains (point))
				collectable.Collect ();
		}
	}
}
