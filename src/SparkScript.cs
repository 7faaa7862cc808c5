using UnityEngine;

// A pooled spark of the SpawnSparkScript it is parented to: collected by a press or a magnet, or missed.
public class SparkScript : CollectableBase
{
	public void ActivateSpark (Vector3 parentPos, bool isSparkCertain, Vector3 prevPos, Vector3 prevForce)
	{
		Vector3 force = GetExplodeForce ();
		// A certain spawn replays a saved throw, as a tutorial bonus bubble does.
		if (isSparkCertain && prevForce != Vector3.zero)
			force = prevForce;
		prevTutorialPos = prevPos;
		SaveExplodeForce (force);
		Launch (parentPos, force);
	}

	// A bonus spark drops from its spawn point without a throw.
	public void ActivateSpark (Vector3 pos)
	{
		Launch (pos, Vector3.zero);
	}

	private void Launch (Vector3 pos, Vector3 force)
	{
		collected = false;
		transform.position = pos;
		WakeUpRigidBody ();
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		SetDamping ();
		gameObject.SetActive (true);
		rigidbody.AddForce (force);
		StartCoroutine (WaitForLeaveBounds ());
	}

	public void Deactivate ()
	{
		StopAllCoroutines ();
		gameObject.SetActive (false);
	}

	// The spawner takes it out of the game and back into its pool.
	public override void Missed ()
	{
		Spawner.Deactivate (this, ScoreActionEnum.MissedSpark);
	}

	protected override void RemoveCollectable ()
	{
		Spawner.Deactivate (this, ScoreActionEnum.CollectedSpark);
	}

	private SpawnSparkScript Spawner {
		get { return transform.parent.GetComponent<SpawnSparkScript> (); }
	}
}
