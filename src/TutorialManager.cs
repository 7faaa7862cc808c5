using UnityEngine;

// Keeps the bonus tutorial's state; the tutorial's screens are not part of the game code here.
public class TutorialManager : MonoBehaviour
{
	public bool isBonusTutorialRestarted;
	public Vector3 bonusTutorialPos;

	// The tutorial bubble was missed: the tutorial starts again, for a bubble thrown from pos.
	public void RestartBonusTutorial (bool isRestarted, Vector3 pos)
	{
		isBonusTutorialRestarted = isRestarted;
		bonusTutorialPos = pos;
	}
}
