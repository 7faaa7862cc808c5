/*
 * Pooled collectable bubble that carries a bonus. Activate places it at a random offset above the
 * parent, launches it with an explode force and waits for it to leave bounds. Collecting or
 * missing it hands the bonus back to the bonus manager with the matching score action. A missed
 * tutorial bubble respawns an energize bonus from the saved position and force, then restarts the
 * tutorial.
 */
using UnityEngine;

public class BonusBubbleScript : CollectableBase
{
	public Vector3 minDistanceFromCenter;
	public Vector3 maxDistanceFromCenter;

	public float bonusBubbleZInterval;
	private float _characterZPos;
    private tk2dSprite bonusSprite;
    private tk2dSpriteCollectionData spriteData;
    private GameObject bubbleSpriteObject;
    public Bonus bonus;
    private bool isTutorialBonus;

	
	protected override void Awake ()
	{
        spriteData = Accessor.AtlasLoadManager.DenemeData;
		base.Awake ();
		
		_characterZPos = Accessor.Character.transform.position.z;
		// Turns the inspector offset into an absolute depth relative to the character; Awake runs
		// once per object, so the offset is added only once.
		bonusBubbleZInterval += _characterZPos;

        bubbleSpriteObject = transform.GetChild(0).gameObject;
        bonusSprite = bubbleSpriteObject.GetComponent<tk2dSprite>();
		collectableType = CollectableTypeEnum.Bonus;
		transformRenderer = renderer;
	}

	public void Activate (Vector3 parentPos, int spriteId, Bonus bonus, bool isTutorialBonus, Vector3 prevPos, Vector3 prevForce)
	{
		collected = false;
		hitCollectableCollider = false;

		this.bonus = bonus;
		this.isTutorialBonus = isTutorialBonus;

		velocity = Vector3.zero;
		transform.position = GetSpawnPos (parentPos);

		Vector3 _explodeForce = GetExplodeForce ();

		// A tutorial bubble reuses the previous force when one was given, and saves both force and
		// position so that a miss can replay the same throw.
		if (isTutorialBonus) {
			if (prevForce != Vector3.zero) {
				_explodeForce = prevForce;
			}
			prevTutorialPos = prevPos;
			SaveExplodeForce (_explodeForce);
			MoveCollectableInFrontOfUIFadeLayer ();
		}
		
		SetBonusSprite (spriteId);

		WakeUpRigidBody ();
		// Velocities are cleared after waking, so motion left from the bubble's previous use does
		// not add to the new force.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		SetDamping ();
		
		gameObject.SetActive (true);
		rigidbody.AddForce (_explodeForce);
		StartCoroutine (WaitForLeaveBounds ());
	}
    
    private void SetBonusSprite(int spriteId)
    {
        bonusSprite.spriteId = spriteId;
    }

    public int GetBonusSpriteID(BonusTypeEnum bonusType)
    {
        // Sprite names are "power_" followed by the lowercased bonus name.
        return spriteData.GetSpriteIdByName("power_" + TypeIdentifier.GetBonusName(bonusType).ToLower());
    }

    private Vector3 GetSpawnPos(Vector3 parentPos)
    {
        parentPos.x += Random.Range(minDistanceFromCenter.x, maxDistanceFromCenter.x);
        parentPos.y += .4f;
        parentPos.y += Random.Range(minDistanceFromCenter.y, maxDistanceFromCenter.y);
        // Example: min y 0.1 and max y 0.3 put the bubble 0.5 to 0.7 above the parent, with the
        // 0.4 lift included.
        parentPos.z = bonusBubbleZInterval;

        return parentPos;
    }

	public override void Missed ()
	{
        Accessor.ParticleManagerScript.Activate_BigStar_Explode(transform.position);
        Accessor.BonusManagerScript.DeactivateBonusBubble(bonus, ScoreActionEnum.MissedBonus);
		base.Missed ();
		if (isTutorialBonus) {
            Accessor.BonusManagerScript.SpawnNewBonus(BonusTypeEnum.energize, Accessor.CharacterGenericScript.transform.position, true, prevTutorialPos, prevExplodeForce);
            Accessor.TutorialManagerScript.RestartBonusTutorial(true, prevTutorialPos);
		}
	}

	public void Deactivate ()
	{
		StopAllCoroutines ();
		gameObject.SetActive (false);
	}

	protected override void RemoveCollectable ()
	{
        Accessor.BonusManagerScript.DeactivateBonusBubble(bonus, ScoreActionEnum.CollectedBonus);
		base.RemoveCollectable ();
	}
}
