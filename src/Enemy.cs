using UnityEngine;

// An enemy's state as the bonuses read and change it; the enemy AI that would move it by speed is not part of the
// game code here.
public class Enemy : MonoBehaviour
{
	public Renderer bodyMeshRenderer;
	public bool isFrozen;
	public float baseSpeed;
	public float speed;
	public string walkAnimationName;

	public void PlayAnimation ()
	{
		animation.enabled = true;
		animation.Play (walkAnimationName);
	}

	// A disabled Animation holds its pose: the frozen enemy stands still mid-step.
	public void StopAnimation ()
	{
		animation.enabled = false;
	}

	public void ResetSpeed ()
	{
		speed = baseSpeed;
	}

	public void StopEnemy ()
	{
		speed = 0f;
	}

	public Vector3 RelocateExplodeParticles ()
	{
		return bodyMeshRenderer.bounds.center;
	}

	// Leaves the game and counts as a kill on the current map.
	public void Explode ()
	{
		if (!gameObject.activeSelf)
			return;
		gameObject.SetActive (false);
		Accessor.PlayerScript.totalKilledEnemyList [(int)Accessor.MapManagerScript.curMap - 1]++;
	}
}
