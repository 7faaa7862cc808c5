/*
 * One-shot blast power-up. Starting it explodes enemies within a radius that grows with level and
 * finishes the bonus at once. It then shows a scaling, fading blast sprite at the character or its
 * host enemy, emits particles, shakes the camera and plays a sound.
 */
using UnityEngine;

public class ExplosionBonus : Bonus
{
	public float explosionRadius;
	public float baseExplosionRadius = 5;
	public float extraRadiusPerLevel;
	public tk2dSprite BlastEffect;

	void Awake ()
	{
		bonusType = BonusTypeEnum.blast;
        BlastEffect = transform.FindChild("BlastEffect").GetComponent<tk2dSprite>();
		BlastEffect.renderer.enabled = false;
	}

	public override void SetPropertiesAcctoLvl ()
	{
		BonusLevel = PlayerPrefs.GetInt ("blast");
		// With base 5, 2 per level and a stored level of 3, the radius is 5 + 3 * 2 = 11.
		explosionRadius = baseExplosionRadius + BonusLevel * extraRadiusPerLevel;
	}

	public override void UseBonus ()
	{
		Accessor.ExplosionManagerScript.ExplodeEnemiesInArea (explosionRadius);
		FinishBonusMode ();
	}

	public override void FinishBonusMode ()
	{
		BlastEffect.renderer.enabled = false;

		Accessor.BonusManagerScript.FinishBonusMode (this);
	}

	public override void StartBonusMode ()
	{ 
		// UseBonus already reports the finish, so the effects below play after the bonus is done;
		// the blast sprite it hid is shown again just below.
		UseBonus ();

		Vector3 pos;
		if (Accessor.CharacterScript.IsInEnemy) {
			pos = Accessor.CharacterScript._curParentEnemy.RelocateExplodeParticles ();
		} else {
			pos = Accessor.CharacterGenericScript.RelocateExplodeParticles (null);
		}

		BlastEffect.transform.position = pos;
		BlastEffect.renderer.enabled = true;
		StartCoroutine (Utilities.ScaleSpriteAndFade (BlastEffect, .7f, 0f, 2f, 1f, 0f, 0f, 0f, false));
        Accessor.ParticleManagerScript.Activate_Lum_Bonus_Explode(pos);
		SetShaker ();

		Accessor.SoundManagerScript.PlayBlastSound ();
	}

	public override void RestartBonusMode ()
	{
		StartBonusMode ();
	}

	public override void SetShaker ()
	{
        Accessor.ShakerScript.isShakeActive = true;
        Accessor.ShakerScript.InitShakerVars(Vector3.zero, new Vector3(1f, 1f, 0f), 0.03f, 0f, 0.07f, 1);
        Accessor.ShakerScript.StartControlAmount(0.7f, ShakerScript.Change.Decrease);
	}
}
