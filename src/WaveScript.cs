/*
 * Drives survival waves. InitNewGame resets timing from the stage settings, picks enemies for the
 * map and waits for the in-game state before starting wave one. From the second wave on, each
 * NewWave tightens difficulty and may change map. Every wave counts up, flips CurrentWaveWeight,
 * shows the localized map and wave label, clears per-wave counters and starts the enemy and
 * obstacle waves. WaveFinished hands off to the stage manager.
 */
using UnityEngine;
using System.Collections;

public class WaveScript : MonoBehaviour
{
	public int levelNumber;
	public float waveTime;
	public float minEnemyCount;
	
	public float enemyCountConst;
	
	public float minTimeForEnemyReachTarget;
	public float maxTimeForEnemyReachTarget;
	public float absMinTimeForEnemyReachTarget;
	public float timeForEnemyReachTargetConst;
	
	public float obstacleIntervalConst;
	private int killedEnemyThisWaveCount;

	//reset
	private float tempMinTimeForEnemyReachTarget;
	private float tempMaxTimeForEnemyReachTarget;
	private float tempAbsMinTimeForEnemyReachTarget;
	private float tempTimeForEnemyReachTargetConst;

	public float levelTextFadeTime;

	public float delayTime;
	 
	public float curDelayTime {
		get;
		private set;
	}

    public DirectionEnum CurrentWaveWeight;


	private float totalDistance;

	public WaveScript ()
	{
	}
	
	void Awake ()
	{
		ResetSettings ();
	}

	private void ResetSettings ()
	{
		waveTime = Accessor.SurvivalStageSettingsScript.WaveTime;
		minEnemyCount = Accessor.SurvivalStageSettingsScript.MinEnemyCount;
		enemyCountConst = Accessor.SurvivalStageSettingsScript.EnemyCountConst;
		minTimeForEnemyReachTarget = Accessor.SurvivalStageSettingsScript.MinTimeForEnemyReachTarget;
		maxTimeForEnemyReachTarget = Accessor.SurvivalStageSettingsScript.MaxTimeForEnemyReachTarget;
		tempMinTimeForEnemyReachTarget = minTimeForEnemyReachTarget;
		tempMaxTimeForEnemyReachTarget = maxTimeForEnemyReachTarget;
		tempAbsMinTimeForEnemyReachTarget = absMinTimeForEnemyReachTarget;
		// The temp copies keep the starting values so that InitNewGame can restore what
		// AdjustGameDifficulty lowers; two of them come from inspector fields, not from stage
		// settings.
		tempTimeForEnemyReachTargetConst = timeForEnemyReachTargetConst;
	}

	public void InitNewGame ()
	{
		ResetSettings ();
		minTimeForEnemyReachTarget = tempMinTimeForEnemyReachTarget;
		maxTimeForEnemyReachTarget = tempMaxTimeForEnemyReachTarget;
		absMinTimeForEnemyReachTarget = tempAbsMinTimeForEnemyReachTarget;
		timeForEnemyReachTargetConst = tempTimeForEnemyReachTargetConst;

        Accessor.EnemyManagerScript.SetAvailableEnemiesForCurMap();
		levelNumber = 0;
		// Stopping by name first keeps a repeated InitNewGame from leaving two waiting loops.
		StopCoroutine ("WaitForGameStart");
		StartCoroutine ("WaitForGameStart");
	    // The weight alternates between the first two DirectionEnum values, here and again in each
	    // NewWave.
	    CurrentWaveWeight = (DirectionEnum)((int)(CurrentWaveWeight + 1) % 2);
	}

	private IEnumerator WaitForGameStart ()
	{
		while (Accessor.GameStateScript.CurGameState != GameStateEnum.GameDuring) {
			yield return null;
		}
		NewWave (false);
	}


	public void NewWavePhase()
	{
		IncreaseKilledEnemy();

	}

	public void IncreaseKilledEnemy()
	{
		killedEnemyThisWaveCount++;

	}

	public int GetKilledEnemyThisWaveCount()
	{
		return killedEnemyThisWaveCount;

	}
	
	public void NewWave (bool setNewMap, StageTypeEnum prevStageType = StageTypeEnum.SurvivalStage)
	{
        levelNumber++;

        CurrentWaveWeight = (DirectionEnum)((int)(CurrentWaveWeight + 1) % 2); 
        
		if (levelNumber != 1) {
			AdjustGameDifficulty ();
			if (setNewMap) {
				Accessor.MapManagerScript.SetNewMap (true);
			}

			if (prevStageType == StageTypeEnum.BonusStage) { //only survival music continue after bonus stage
				Accessor.SoundManagerScript.Play_Level_Theme ();
			}
		}
		string _tempMessage = Accessor.MapManagerScript.curMap.ToString ().ToUpper ();
		_tempMessage = _tempMessage.GetTextWithProperLanguage ();

		_tempMessage = _tempMessage + ": " + "WAVE".GetTextWithProperLanguage ();
		_tempMessage = _tempMessage + " " + levelNumber;
		// The label is the localized map name, a colon, the localized word for wave and the
		// number, all lowercased and shown for 3 seconds.
		_tempMessage = _tempMessage.ToLower ();
		Accessor.UIManagerScript.gameUIScript.screenBottomMessageScript.ShowScreenMessage (_tempMessage, 3f);

		Accessor.PlayerScript.totalResponseTimeInCurWave = 0;

		killedEnemyThisWaveCount = 0;

		Accessor.EnemyManagerScript.extraResponseTime = 0;
		Accessor.EnemyManagerScript.NewWave (false);
		Accessor.ObstacleManagerScript.NewWave ();
	}

	private void AdjustGameDifficulty ()
	{
		// Example: min 3, max 4, const 0.5 and floor 2 give 2.5 and 3.5 for the next wave; max is
		// raised to min if it falls below it. Once min is at or below the floor, both stop
		// changing.
		if (minTimeForEnemyReachTarget > absMinTimeForEnemyReachTarget) {
			minTimeForEnemyReachTarget -= timeForEnemyReachTargetConst;
			maxTimeForEnemyReachTarget -= timeForEnemyReachTargetConst;
			
			if (maxTimeForEnemyReachTarget < minTimeForEnemyReachTarget) {
				maxTimeForEnemyReachTarget = minTimeForEnemyReachTarget;
			}
		}
		
		// Odd waves add one more: const 2 adds 3 at wave 3 and 2 at wave 4.
		minEnemyCount += enemyCountConst + levelNumber % 2;
		
		// Obstacle intervals shrink only while the lottery interval is at least 1.
		if (Accessor.ObstacleManagerScript.oneLotteryInterval >= 1) {
			Accessor.ObstacleManagerScript.oneLotteryInterval -= obstacleIntervalConst;
			Accessor.ObstacleManagerScript.delayTimeInterval -= obstacleIntervalConst;
		}
	}

	public void WaveFinished ()
	{
		Accessor.StageManagerScript.ProceedToNextStage ();
	}
}
