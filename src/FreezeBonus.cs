/*
 * Frost power-up that raises a strip of pooled ice tiles, sized by level, under the character and
 * freezes enemies whose bounds fall within its reach of the character's bounds. Start sets the
 * active flag and a timer, eases the strip up and starts a scan. Each frame the scan adds in-range
 * enemies to the frozen list, holds them stopped, and thaws and drops those that leave the reach.
 * Finishing stops the scan, reports to the bonus manager, thaws frozen enemies still in game and
 * eases the strip back before hiding its tiles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FreezeBonus : Bonus
{
	/// <summary>
	/// Set on start and cleared only by a restart; UseFreeze loops while it holds.
	/// </summary>
	private bool isActive;
	public float freezeTime;
	public GameObject freezeObjectPrefab;
	public GameObject freezeLeft;
	public GameObject freezeRight;
	public int maxFreezeObjectCount;
	public int freezeRadius;
	public int baseFreezeRadius = 5;
	public int extraRadiusPerLevel;

	private Transform FreezeBonusParent;
	private List<Enemy> frozenEnemies;

	void Awake ()
	{
		frozenEnemies = new List<Enemy> ();
		bonusType = BonusTypeEnum.frost;
		InitFreezeObjects ();
	}

	private Vector3 _spawnPos;
	private Vector3 _targetPos;
	private List<GameObject> _allFreezeObjects;
	private List<GameObject> _activeFreezeObjects;
	private float freezeobjectWidth;
	private float freezeobjectHeight;
	private float freezeEdgeWidthLeft;
	private float freezeEdgeWidthRight;
	private float effectRadius;
	private Bounds _freezeBounds;
	private Vector3 _initPos;
        
	private void InitFreezeObjects ()
	{
		_allFreezeObjects = new List<GameObject> ();
		_activeFreezeObjects = new List<GameObject> ();
		FreezeBonusParent = Accessor.BonusManager.transform.FindChild ("FreezeParent");
		freezeLeft = FreezeBonusParent.FindChild ("FreezeObjectLeft").gameObject;
		freezeLeft.SetActive (false);
		freezeRight = FreezeBonusParent.FindChild ("FreezeObjectRight").gameObject;
		freezeRight.SetActive (false);
		freezeEdgeWidthLeft = freezeLeft.renderer.bounds.size.x;
		freezeEdgeWidthRight = freezeRight.renderer.bounds.size.x;

		// Keeps the parent's starting height; each use moves the parent in x to the character and
		// resets its y to this value.
		_initPos = FreezeBonusParent.position;

		for (int i = 0; i < maxFreezeObjectCount; i++) {
			GameObject _tmpFreezeObject = Instantiate (freezeObjectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			_tmpFreezeObject.transform.parent = FreezeBonusParent;
			_tmpFreezeObject.transform.localPosition = Vector3.zero;
			_tmpFreezeObject.SetActive (false);
			_allFreezeObjects.Add (_tmpFreezeObject);
			// Tile size is measured once, from the first instance; every tile comes from the same
			// prefab.
			if (i == 0) {
				freezeobjectWidth = _tmpFreezeObject.renderer.bounds.size.x;
				freezeobjectHeight = _tmpFreezeObject.renderer.bounds.size.y;
			}

		}
	}

	public override void SetPropertiesAcctoLvl ()
	{
		BonusLevel = PlayerPrefs.GetInt ("frost");
		freezeRadius = baseFreezeRadius + BonusLevel * extraRadiusPerLevel;
		bonusModeTime = bonusBaseTime;
	}

	public override void UseBonus ()
	{
		SetFreezeObjects ();
		
		StartCoroutine (Freeze ());
		// Started by name so that FinishBonusMode can stop it with StopCoroutine(string).
		StartCoroutine ("UseFreeze");
	}
        
	private IEnumerator UseFreeze ()
	{
		frozenEnemies.Clear ();
		while (isActive) {
			foreach (var enemy in Accessor.EnemyCollector.enemiesInBounds) {   
				if (!frozenEnemies.Contains (enemy)) {
					//may cause problem but gives speed, should be changed if game is spawning more than one enemy at time
					if (Accessor.CharacterScript.IsInEnemy) {
						// While the character rides an enemy, that host enemy is never frozen; the
						// instance id comparison excludes it.
						if ((Utilities.InAreaAccordingToBounds (_freezeBounds, effectRadius, enemy.bodyMeshRenderer.bounds)) && enemy.gameObject.GetInstanceID () != Accessor.CharacterScript._curParentEnemy.gameObject.GetInstanceID ()) {
							enemy.isFrozen = true;
							frozenEnemies.Add (enemy);
						}
					} else {
						if ((Utilities.InAreaAccordingToBounds (_freezeBounds, effectRadius, enemy.bodyMeshRenderer.bounds))) {
							enemy.isFrozen = true;
							frozenEnemies.Add (enemy);
						}
					}
				}
			}
			// Stop and animation state are reapplied each frame to the whole list, not only to
			// newly added enemies.
			FreezeEnemies ();
			CheckFrozenEnemies ();
			yield return null;
		}
	}

	public override void SetShaker ()
	{
	}

	public override void FinishBonusMode ()
	{
		StopCoroutine ("UseFreeze");
		Accessor.BonusManagerScript.FinishBonusMode (this);
		// Enemies already removed from the game are skipped; the list itself is left for UseFreeze
		// to clear on the next use.
		foreach (var frozenEnemy in frozenEnemies) {
			if (Accessor.EnemyCollector.enemiesInGame.Contains (frozenEnemy)) {
				UnfreezeEnemy (frozenEnemy);
			}
		}		
		StartCoroutine (UnFreeze ());
	}
        

	private void SetFreezeObjects ()
	{
		Vector3 pos = FreezeBonusParent.position;
		pos.x = Accessor.Character.transform.position.x;
		pos.y = _initPos.y;
		FreezeBonusParent.position = pos;

		_spawnPos = pos;
		pos = Vector3.zero;
		pos.y -= freezeobjectHeight;
		// Tiles sit one tile height below the parent, centred on it: with radius 4, tile width 1
		// and both edge widths 0.5, the right edge sits at -2.25, the tiles at -1.5, -0.5, 0.5 and
		// 1.5, and the left edge at 2.25.
		pos.x = ((-freezeRadius / 2f) * freezeobjectWidth) - freezeEdgeWidthRight / 2f;
		
		freezeRight.transform.localPosition = pos;
		_activeFreezeObjects.Add (freezeRight);
		freezeRight.SetActive (true);
		pos.x += ((freezeEdgeWidthRight + freezeobjectWidth) / 2f);
		// Needs freezeRadius no greater than maxFreezeObjectCount, the number of tiles pooled in
		// InitFreezeObjects.
		for (int i = 0; i < freezeRadius; i++) {
			_allFreezeObjects [i].transform.localPosition = pos;
			pos.x += (freezeobjectWidth);
			
			_allFreezeObjects [i].SetActive (true);
			_activeFreezeObjects.Add (_allFreezeObjects [i]);
		}

		pos.x -= freezeobjectWidth / 2f;
		pos.x += freezeEdgeWidthLeft / 2f;
		
		freezeLeft.transform.localPosition = pos;
		_activeFreezeObjects.Add (freezeLeft);
		freezeLeft.SetActive (true);
		
		_targetPos = _spawnPos;
		_targetPos.y += freezeobjectHeight - .4f;
		// Reach is half the strip's width: radius 4 with tile width 1 gives 2.
		effectRadius = freezeRadius * freezeobjectWidth / 2f;
		Vector3 _centerPos;
		Vector3 _sizeOfBounds;
		if (Accessor.CharacterScript.IsInEnemy) {
			_centerPos = Accessor.CharacterScript._curParentEnemy.bodyMeshRenderer.bounds.center;
			_sizeOfBounds = Accessor.CharacterScript._curParentEnemy.bodyMeshRenderer.bounds.size;
		} else {
			_centerPos = Accessor.CharacterGenericScript.transform.position;
			_sizeOfBounds = Accessor.CharacterGenericScript.lumBounds.size;
		}

		// The reference bounds are taken once here, so the reach does not follow the character
		// while the bonus lasts.
		_freezeBounds = new Bounds (_centerPos, _sizeOfBounds);
	}

	private IEnumerator Freeze ()
	{
		Task task = new Task (Utilities.EaseFuncPos (FreezeBonusParent.gameObject, _targetPos, 0, 1, 0, 
				freezeTime, Utilities.EaseOutCubic), true);
		yield return StartCoroutine (task.task.StartAndWait ());
	}

	private IEnumerator UnFreeze ()
	{
		Task task = new Task (Utilities.EaseFuncPos (FreezeBonusParent.gameObject, _spawnPos, 0, 1, 0, 
				freezeTime, Utilities.EaseOutCubic), true);
		yield return StartCoroutine (task.task.StartAndWait ());
		
		// Tiles are hidden only after the strip has eased back; ToList iterates a copy, so entries
		// can be removed inside the loop.
		foreach (var go in _activeFreezeObjects.ToList()) {
			go.SetActive (false);
			_activeFreezeObjects.Remove (go);
			
		}
	}
        
	public override void StartBonusMode ()
	{
		// A running frost restarts with a fresh timer instead of stacking a second one; the sound
		// plays once, in the fresh start that the restart runs.
		if (isActive) {   //Hemen restart et!
			RestartBonusMode ();
		} else {
			isActive = true;
			StartCoroutine ("WaitForBonusFinish");
			UseBonus ();
			Accessor.SoundManagerScript.PlayFreezeSound ();
		}
	}
	
	private IEnumerator WaitForBonusFinish ()
	{
		// bonusModeTime is set from bonusBaseTime in SetPropertiesAcctoLvl, so that call must come
		// first for the duration to apply.
		yield return new WaitForSeconds (bonusModeTime);
		FinishBonusMode ();
	}
	
	public override void RestartBonusMode ()
	{
		// This also halts a running UnFreeze or ease and leaves the strip where it is;
		// SetFreezeObjects then moves it back to its reset height.
		StopAllCoroutines ();
		isActive = false;
		// The new strip freezes afresh: the enemies the last one froze are thawed first.
		foreach (var frozenEnemy in frozenEnemies)
			UnfreezeEnemy (frozenEnemy);
		StartBonusMode ();
	}

	public void FreezeEnemies ()
	{
		foreach (var frozEnemy in frozenEnemies) {
			FreezeEnemy (frozEnemy);
		}
	}
        
	public void CheckFrozenEnemies ()
	{
		//delete enemy when it is not frozen any more
		foreach (var frozenEnemy in frozenEnemies.ToList()) {
			// Enemies that leave the reach are thawed and dropped, so they can be frozen again if
			// they return.
			if (!(Utilities.InAreaAccordingToBounds (_freezeBounds, effectRadius, frozenEnemy.bodyMeshRenderer.bounds))) {
				UnfreezeEnemy (frozenEnemy);
				frozenEnemies.Remove (frozenEnemy);
			}
		}
	}
        
        private void UnfreezeEnemy(Enemy enemy)
        {
            enemy.PlayAnimation();
            enemy.ResetSpeed();
            enemy.isFrozen = false;
        }

        private void FreezeEnemy(Enemy enemy)
        {
            enemy.isFrozen = true;
            enemy.StopAnimation();
            enemy.StopEnemy();
            
        }
}
