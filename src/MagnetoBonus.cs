using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// Pulls the sparks in game, and those spawned while it runs (SpawnSparkScript queues them), to the character.
public class MagnetoBonus : Bonus
{
	public List<ICollectable> QueuedCollectables;
	public float pullSpeed = 10f;
	public float collectDistance = 0.3f;
	private bool isActive;

	void Awake ()
	{
		QueuedCollectables = new List<ICollectable> ();
		bonusType = BonusTypeEnum.magnet;
	}

	public override void SetPropertiesAcctoLvl ()
	{
		BonusLevel = PlayerPrefs.GetInt ("magnet");
		bonusModeTime = bonusBaseTime + BonusLevel * extraTimePerLevel;
	}

	public override void StartBonusMode ()
	{
		if (isActive) {
			RestartBonusMode ();
			return;
		}
		isActive = true;
		UseBonus ();
		StartCoroutine (Pull ());
	}

	// A second magnet starts the timer again.
	public override void RestartBonusMode ()
	{
		StopAllCoroutines ();
		isActive = false;
		StartBonusMode ();
	}

	// The sparks in game leave the collector for the queue.
	public override void UseBonus ()
	{
		foreach (SparkScript spark in Accessor.CollectableCollector.allCollectablesInGame.OfType<SparkScript> ().ToList ()) {
			Accessor.CollectableCollector.RemoveCollectableFromGame (spark);
			QueuedCollectables.Add (spark);
		}
	}

	public override void SetShaker ()
	{
	}

	private IEnumerator Pull ()
	{
		for (float time = 0f; time < bonusModeTime; time += Time.deltaTime) {
			Vector3 target = Accessor.Character.transform.position;
			foreach (ICollectable collectable in QueuedCollectables.ToList ()) {
				// A spark missed or collected meanwhile is inactive.
				if (!collectable.transform.gameObject.activeSelf) {
					QueuedCollectables.Remove (collectable);
					continue;
				}
				target.z = collectable.transform.position.z;
				collectable.transform.position = Vector3.MoveTowards (collectable.transform.position, target, pullSpeed * Time.deltaTime);
				collectable.transform.rigidbody.velocity = Vector3.zero;
				if (Vector3.Distance (collectable.transform.position, target) <= collectDistance) {
					QueuedCollectables.Remove (collectable);
					collectable.Collect ();
				}
			}
			yield return null;
		}
		FinishBonusMode ();
	}

	// What is still on its way goes back to the collector, where a press can take it.
	public override void FinishBonusMode ()
	{
		isActive = false;
		foreach (ICollectable collectable in QueuedCollectables.Where (val => val.transform.gameObject.activeSelf))
			Accessor.CollectableCollector.allCollectablesInGame.Add (collectable);
		QueuedCollectables.Clear ();
		Accessor.BonusManagerScript.FinishBonusMode (this);
	}
}
