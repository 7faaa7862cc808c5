/*
 * Pool of spark collectables created up front. Spawning moves sparks from the free list to the
 * active list. Each spawned spark is registered with the collectable collector, or with the
 * magnet's queue while a magnet bonus is active. Deactivate returns a spark to the pool and
 * credits the player when it was collected.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class SpawnSparkScript : MonoBehaviour
{
	public GameObject SparkPrefab;

	public int maxSparkNumberOnScreen;
	public int maxSpark;
	public int sparkPossibility; //percent

	private List<SparkScript> deactivatedSparkList;
	public List<SparkScript> activatedSparkList;
	private List<SparkScript> allSparksList;

	void Awake ()
	{
		deactivatedSparkList = new List<SparkScript> ();
		activatedSparkList = new List<SparkScript> ();
		allSparksList = new List<SparkScript> ();

		for (int i = 0; i < maxSparkNumberOnScreen; i++) {
			GameObject _tmpGO = Instantiate (SparkPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			_tmpGO.transform.parent = transform;
			_tmpGO.gameObject.SetActive (false);
			SparkScript _tempSpark = _tmpGO.GetComponent<SparkScript> ();
			allSparksList.Add (_tempSpark);
			deactivatedSparkList.Add (_tempSpark);
		}
	}

	public void SpawnSpark (Vector3 parentPos, Vector3 prevPos, Vector3 prevForce, bool isSparkCertain = false, int amount = -1)
	{
		int _amount = CalcSparkAmount ();
		
		// The random amount, or a certain spawn's, is capped by the free pool.
		if (isSparkCertain) {
			if (amount != -1) {
				_amount = amount;
			} else {
				_amount = 2;
			}
		} 
		_amount = Mathf.Min (_amount, deactivatedSparkList.Count);
		
		for (int i = 0; i < _amount; i++) {
			// Always takes the head of the free list, and removes it only after it has been
			// recorded as active and registered.
			deactivatedSparkList [0].ActivateSpark (parentPos, isSparkCertain, prevPos, prevForce);
			activatedSparkList.Add (deactivatedSparkList [0]);
			
			if (Accessor.BonusManagerScript.activeBonusList.Where(val => val.bonus.bonusType == BonusTypeEnum.magnet).Any())
			{
				MagnetoBonus magnetoBonus = (MagnetoBonus)Accessor.BonusManagerScript.activeBonusList.Where(val => val.bonus.bonusType == BonusTypeEnum.magnet).First().bonus;
				magnetoBonus.QueuedCollectables.Add(deactivatedSparkList [0].GetInterface());
			}
			else
			{
				Accessor.CollectableCollector.allCollectablesInGame.Add (deactivatedSparkList [0].GetInterface ());
			}
				
			deactivatedSparkList.RemoveAt (0);
		}
	}

	public void SpawnBonusSpark ()
	{
		if (deactivatedSparkList.Count > 0) {
			deactivatedSparkList [0].ActivateSpark (GenerateSpawnPos ());
			activatedSparkList.Add (deactivatedSparkList [0]);
			Accessor.CollectableCollector.allCollectablesInGame.Add (deactivatedSparkList [0].GetInterface ());
			deactivatedSparkList.RemoveAt (0);
		}
	}

	private Vector3 GenerateSpawnPos ()
	{
		// x is random between the camera's right and left bound markers, y comes from the bonus
		// spark spawn point, and z is zero.
		return new Vector3 (Utilities.NextFloat (Accessor.CalculateCameraFrustumScript.RightBound.transform.position.x, Accessor.CalculateCameraFrustumScript.LeftBound.transform.position.x), Accessor.BonusSparkSpawnPoint.transform.position.y, 0);
	}

	private int CalcSparkAmount ()
	{
		int random = Utilities.NextInt (0, 101);
		if (random > sparkPossibility) {
			return 0;
		}
		// Needs sparkPossibility of at least maxSpark so that denom is above zero. Example: 60 and
		// 3 give denom 20; a roll of 45 yields 45/20+1 = 3, a roll of 10 yields 1, and a roll
		// above 60 yields none. The clamp covers the top edge, where 60 would give 4.
		int denom = sparkPossibility / maxSpark;
		int answer = random / denom + 1;
		if (answer > maxSpark) {
			answer = maxSpark;
		}
		
		return answer;
	}

	public void Deactivate (SparkScript spark, ScoreActionEnum scoreAction)
	{
		switch (scoreAction) {
		case ScoreActionEnum.CollectedSpark:
			Accessor.PlayerScript.CollectedSpark ();
			break;
		case ScoreActionEnum.MissedSpark:
			break;
		}	
		Accessor.CollectableCollector.RemoveCollectableFromGame (spark.GetInterface ());
		spark.Deactivate ();
		// The spark is removed from the collector before it is pooled, and it goes back to the end
		// of the free list.
		deactivatedSparkList.Add (spark);
		activatedSparkList.Remove (spark);
	}
	
	public void DeactivateAll ()
	{
		// Iterates a copy because Deactivate removes from activatedSparkList; InitGame adds no
		// score.
		foreach (SparkScript spark in activatedSparkList.ToList()) {
			Deactivate (spark, ScoreActionEnum.InitGame);
		}
	}
}
