/*
 * Abstract base for power-ups: subclasses supply start, restart, use, finish, shaker and level
 * setup, and GameOver routes through the instant finish defined here.
 */
using UnityEngine;

public abstract class Bonus : MonoBehaviour
{
	public BonusTypeEnum bonusType;
	public float bonusBaseTime;                               //Bonus modunun toplam suresi
	public float bonusModeTime;
	public float extraTimePerLevel;
	private int _bonusLevel;

	public int BonusLevel {
		get { return _bonusLevel; }
		set {
			_bonusLevel = value;
		}
	}


	public abstract void FinishBonusMode ();

	/// <summary>
	/// Stops this object's coroutines first, so a timer a subclass started here cannot call
	/// FinishBonusMode again afterwards.
	/// </summary>
	public virtual void FinishBonusModeInstantly ()
	{
		StopAllCoroutines ();
		FinishBonusMode ();
        // The shaker's own coroutines are stopped before its return-to-origin coroutine starts,
        // and that coroutine runs on this bonus object.
        Accessor.ShakerScript.StopAllCoroutines();
        StartCoroutine(Accessor.ShakerScript.ReturnOriginalCoroutine());
	}

	public abstract void StartBonusMode ();

	public abstract void RestartBonusMode ();

	public abstract void UseBonus ();
	
	public abstract void SetShaker ();

	public void GameOver ()
	{
		FinishBonusModeInstantly ();
	}
	
	public abstract void SetPropertiesAcctoLvl ();
}
