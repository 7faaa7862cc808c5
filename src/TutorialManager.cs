using UnityEngine;

// Keeps the bonus tutorial's state; the tutorial's screens are not part of the game code here.
public class TutorialManager : MonoBehaviour
{
	public bool isBonusTutorialRestarted;
	public Vector3 bonusTutorialPos;
	public int bonusTutorialStep;

	// The tutorial bubble was missed: the tutorial goes back to its first step, for a bubble thrown from pos.
	public void RestartBonusTutorial (bool isRestarted, Vector3 pos)
	{
		isBonusTutorialRestarted = isRestarted;
		bonusTutorialPos = pos;
		bonusTutorialStep = 0;
	}
}
