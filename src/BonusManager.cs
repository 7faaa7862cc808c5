using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Owns the bonuses (bonusList) and a fixed pool of bonus bubbles made once in Awake.
public class BonusManager : MonoBehaviour
{
	public List<Bonus> bonusList;
	public GameObject bonusBubblePrefab;
	public int maxBonusBubbleCount;
	// Collected bubbles whose bonus is running; each goes back to the pool when its bonus finishes.
	public List<BonusBubbleScript> activeBonusList;

	private List<BonusBubbleScript> _freeBubbles;
	private List<BonusBubbleScript> _flyingBubbles;

	void Awake ()
	{
		activeBonusList = new List<BonusBubbleScript> ();
		_freeBubbles = new List<BonusBubbleScript> ();
		_flyingBubbles = new List<BonusBubbleScript> ();
		for (int i = 0; i < maxBonusBubbleCount; i++) {
			GameObject bubble = Instantiate (bonusBubblePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			bubble.transform.parent = transform;
			bubble.SetActive (false);
			_freeBubbles.Add (bubble.GetComponent<BonusBubbleScript> ());
		}
	}

	// Throws a free bubble carrying the bonus of that type; nothing when the pool is empty. A type with no Bonus in
	// bonusList (energize, the tutorial's bubble) gives a bubble that starts nothing when collected.
	public void SpawnNewBonus (BonusTypeEnum type, Vector3 parentPos, bool isTutorialBonus, Vector3 prevPos, Vector3 prevForce)
	{
		if (_freeBubbles.Count == 0)
			return;
		BonusBubbleScript bubble = _freeBubbles [0];
		_freeBubbles.RemoveAt (0);
		_flyingBubbles.Add (bubble);
		bubble.Activate (parentPos, bubble.GetBonusSpriteID (type), bonusList.FirstOrDefault (val => val.bonusType == type), isTutorialBonus, prevPos, prevForce);
		Accessor.CollectableCollector.allCollectablesInGame.Add (bubble.GetInterface ());
	}

	public void DeactivateBonusBubble (Bonus bonus, ScoreActionEnum action)
	{
		bool isCollected = action == ScoreActionEnum.CollectedBonus;
		// Only the bonus is passed: of the bubbles carrying it, the collected one, or the missed one that has left the screen.
		BonusBubbleScript bubble = _flyingBubbles.FirstOrDefault (val => val.bonus == bonus && (isCollected ? val.collected : val.HasLeftBounds ()));
		if (bubble == null)
			return;
		_flyingBubbles.Remove (bubble);
		bubble.Deactivate ();
		if (isCollected && bonus != null) {
			activeBonusList.Add (bubble);
			bonus.SetPropertiesAcctoLvl ();
			bonus.StartBonusMode ();
		} else {
			_freeBubbles.Add (bubble);
		}
	}

	public void FinishBonusMode (Bonus bonus)
	{
		foreach (BonusBubbleScript bubble in activeBonusList.Where (val => val.bonus == bonus).ToList ()) {
			activeBonusList.Remove (bubble);
			_freeBubbles.Add (bubble);
		}
	}
}
