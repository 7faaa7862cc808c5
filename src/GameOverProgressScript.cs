/*
 * Runs the end-of-game sequence as a chain of awaited coroutine steps. It submits the score when
 * signed in to Play Games and counts game overs toward an interstitial or a companions popup. It
 * then shows the mission popup, score, stars, leaderboard icons, best-score badge, screenshot and
 * buttons, in that order. Each step calls SetCurrentStep, which records the step and re-arms
 * skipping. CheckStepSkip runs alongside: on a tap it stops the stored Task handles and snaps the
 * current step to its end state. StopProgress saves user prefs, sets the finished flag and stops
 * every coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class GameOverProgressScript : MonoBehaviour {

	public tk2dTextMesh rewardText;
	
	public static int GAMEOVERSNEEDED = 3;
	
	/// <summary>
	/// Cleared by StartProgress and set by StopProgress; the counting loops and CheckStepSkip exit
	/// once it is true.
	/// </summary>
	bool isProgressFinished = false;
	
	/// <summary>
	/// Allows one skip per step: it is set on the first tap and cleared by SetCurrentStep when the
	/// next step begins.
	/// </summary>
	bool _isStepSkipped = false;
	StepEnum _currentStepEnum = StepEnum.NONE;

	bool _isMissionBonusWon = false;
	int _totalStar = 0;
	
	/// <summary>
	/// These are the handles a tap stops; they are filled by the callbacks passed to MoveUIElement
	/// and by CountStarStep.
	/// </summary>
	Task _gameOverProgressTask;
	Task _gameOverProgressTask2;
	Task _gameOverProgressTask3;
	
	int _totalGameOver = 0;
	
	public void StartProgress()
	{
		_gameOverProgressTask = null;
		_gameOverProgressTask2 = null;
		
		_isMissionBonusWon = false;
		isProgressFinished = false;
		
		_totalGameOver++;
		
		// The skip watcher starts before the sequence, so a tap is caught from the first step on.
		StartCoroutine(CheckStepSkip());
		
		StartCoroutine(GameOverProgress());
	}
	
	IEnumerator GameOverProgress()
	{
		if(PlayGameServices.isSignedIn())
        {	
            PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", Accessor.PlayerScript.GetScore(), string.Empty);
        }
		
		_totalGameOver = PlayerPrefs.GetInt ("TotalGameOvers", 0);

		// Example with GAMEOVERSNEEDED 3: stored counts 0, 1 and 2 take the interstitial path and
		// are saved as 1, 2 and 3. A stored 3 resets to 0 and shows the companions popup, so that
		// popup comes every fourth game over.
		if(_totalGameOver < GAMEOVERSNEEDED)
		{
			_totalGameOver++; 
			AdvertisementManager.ProcessInterstitialProgress();
		}
		else
		{
			_totalGameOver = 0;
			// The popup is awaited, so the later steps wait for it to finish.
			yield return StartCoroutine(Accessor.UIManagerScript.popUpManager.ActivatePopUp(PopUpReasonEnum.checkCompanions, 0));
		}
		
		// Saves either the incremented or the reset count, so the cycle carries over between
		// sessions.
		PlayerPrefs.SetInt ("TotalGameOvers", _totalGameOver);
		
		yield return StartCoroutine(ShowMultiplierStep());
		
		Accessor.UIManagerScript.gameUIScript.CheckLevelText();
		
		yield return StartCoroutine(MoveHighScoreStep());
		
		yield return StartCoroutine(ShowStarEndGame());
		
		yield return StartCoroutine(ShowLeaderboards());
		
		yield return StartCoroutine(MoveBestScoreBadge());
		Accessor.UIManagerScript.gameUIScript.CheckBestText();
		
		yield return StartCoroutine(MoveScreenShotStep());
		
		yield return StartCoroutine(MoveButtonsStep());
		
		// Also stops the skip watcher, since StopProgress ends every coroutine started here.
		StopProgress();
	}
    
	IEnumerator MoveHighScoreStep()
	{
		SetCurrentStep(StepEnum.MoveHighScoreStep);
		// Yielded on, so the star step starts only after this coroutine ends.
		yield return StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.scoreObjectEndgame, ButtonMovePos.OriginalPos, null, true));
	}
    
	IEnumerator ShowStarEndGame()
	{
		SetCurrentStep(StepEnum.ShowStarEndGame);
		
		yield return new WaitForSeconds(0.5f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.Star_Endgame).ActivateUIElement();
	}
	
	IEnumerator ShowLeaderboards()
	{
		SetCurrentStep(StepEnum.ShowLeaderboards);
		
		yield return new WaitForSeconds(0.5f);
		
		UIElement button = Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCButton);
		// The button is made transparent before activation so that it appears by fading in. The
		// fade is not awaited, so the icons below appear while it runs.
		button.SetAlpha(0);
		button.ActivateUIElement();
		
		StartCoroutine(button.Fade(1, 1));
		
		yield return new WaitForSeconds(0.15f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCSpidey).ActivateUIElement();
		yield return new WaitForSeconds(0.15f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCBat).ActivateUIElement();
		yield return new WaitForSeconds(0.15f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCCrow).ActivateUIElement();
		yield return new WaitForSeconds(0.15f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCVader).ActivateUIElement();
		yield return new WaitForSeconds(0.20f);
		
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.GCViking).ActivateUIElement();
		
		// This step takes 0.5 + 4 × 0.15 + 0.20 + 1.5 = 2.8 seconds. SkipStep has no case for it,
		// so a tap cannot shorten it.
		yield return new WaitForSeconds(1.5f);
	}
	
	IEnumerator CountStarStep()
	{
		yield return new WaitForSeconds(0.5f);
		SetCurrentStep(StepEnum.CountStarStep);
		
		// The countdown is wrapped in a Task stored as the main handle. A tap then stops the
		// countdown, and SkipCountStarStep writes its end state.
		_gameOverProgressTask = new Task(CalculateSpark(), false);
		yield return StartCoroutine(_gameOverProgressTask.task.StartAndWait());
	}
	
	IEnumerator ShowMultiplierStep()
	{
		yield return new WaitForSeconds(0.5f);
		SetCurrentStep(StepEnum.ShowMultiplierStep);
		yield return StartCoroutine(CheckMultiplier());
	}
	
	public IEnumerator CountRewardStarStep(int reward)
	{
		SetCurrentStep(StepEnum.CountMultiplierStarStep);
		yield return StartCoroutine(CalculateRewardStar(reward));
	}
	
	IEnumerator MoveBestScoreBadge()
	{
		yield return new WaitForSeconds(0.5f);
		SetCurrentStep(StepEnum.MoveBestScoreBadge);
		yield return StartCoroutine(CheckHighScore());
	}
	
	IEnumerator MoveButtonsStep()
	{
		Accessor.UIManagerScript.gameUIScript.CalculateShopNotificationAmount();
		yield return new WaitForSeconds(0.5f);
		
		SetCurrentStep(StepEnum.MoveButtonsStep);
		
		// Replay, home and the promo element move at once and are not awaited; only the
		// shop-button move is awaited. The promo element gets no handle and is not placed by
		// SkipMoveButtonsStep.
		StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.ButtonReplay, ButtonMovePos.OriginalPos, (result) => { _gameOverProgressTask2 = result; }));
		
		StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.ButtonHome, ButtonMovePos.OriginalPos, (result) => { _gameOverProgressTask3 = result; }));
		
        StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.JellyPromoteGameOver, ButtonMovePos.OriginalPos));
		yield return (StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.ButtonShoppe, ButtonMovePos.OriginalPos, (result) => { _gameOverProgressTask = result; }, true)));
	}
	
	IEnumerator MoveScreenShotStep()
	{
		yield return new WaitForSeconds(0.5f);
		SetCurrentStep(StepEnum.ShowScreenShotStep);
		
		yield return StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.SSPlane, ButtonMovePos.OriginalPos));
	}
	
	public IEnumerator CalculateSpark()
	{
		UIElementTextMesh starEndGame = (UIElementTextMesh)Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.Star_Endgame);	
		
		// Counts the session's sparks down on Star_Endgame's first text mesh, three per tick with
		// 0.01 s between ticks; 7 shows 4, 1, then 0. totalSparkAmount is a local copy and is not
		// written back.
		int sparkCount = Accessor.PlayerScript.sparkAmount;
		int totalSparkAmount = Accessor.UserScript.totalSparkCount;
		
		while(!isProgressFinished && sparkCount > 0)
		{
			CountSpark(ref sparkCount, ref totalSparkAmount, starEndGame.TextMeshes[0]);
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public IEnumerator CalculateRewardStar(int reward)
	{
		if(_isMissionBonusWon)
		{
			// Runs only after CheckMultiplier has set the mission flag. The reward is added to the
			// user's total before the animation, so the stored total already includes it even if
			// the countdown is stopped.
			int sparkCount = reward;
			int totalSparkAmount = Accessor.UserScript.totalSparkCount + Accessor.PlayerScript.sparkAmount;
			
			Accessor.UserScript.totalSparkCount = Accessor.UserScript.totalSparkCount + sparkCount;
		
			while(!isProgressFinished && sparkCount > 0)
			{	
				CountSpark(ref sparkCount, ref totalSparkAmount, rewardText);
				
				// rewardText counts down by one CountSpark call per frame, and the loop ends early
				// once StopProgress has run.
				yield return null;
			}
			
			UIElementTextMesh starEndGame = (UIElementTextMesh)Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.Star_Endgame);
			// After the countdown, Star_Endgame shows the session sparks plus the reward: for
			// example, 10 + 5 shows "15".
			starEndGame.SetTexts((Accessor.PlayerScript.sparkAmount + reward).ToString(), true);
		}
	}
	
	void CountSpark(ref int sparkCount, ref int totalSparkAmount, tk2dTextMesh textMesh)
	{
		// Takes up to three per call and never goes below zero: 7 becomes 4, then 1, then 0, with
		// totalSparkAmount rising by the same amounts.
		for(int i = 0; i < 3; i++)
		{
			if(sparkCount > 0)
			{
				sparkCount--;
				totalSparkAmount++;	
			}
		}
		
		textMesh.text = sparkCount.ToString();
	}
	
	void CountExperiencePoints(int targetExperiencePoint)
	{
	}
	
	public IEnumerator CheckMultiplier()
	{
		if(Accessor.ObjectiveManagerScript.isObjectiveCompleted)
		{
			// Set before the popup is awaited, because CalculateRewardStar does nothing unless
			// this flag is true.
			_isMissionBonusWon = true;
			yield return StartCoroutine(Accessor.UIManagerScript.popUpManager.ActivatePopUp(PopUpReasonEnum.objectiveCompleted, 0));
		}
	}
	
	public IEnumerator CheckHighScore()
	{
		bool isThisHighScore = Accessor.UserScript.CheckHighScore();
		
		if(isThisHighScore)
		{
			// The badge moves only for a new high score. Its handle lets a tap stop the move,
			// after which SkipBestScoreBadgeStep places the badge at its original position.
			yield return StartCoroutine(Accessor.UIElementManagerScript.MoveUIElement(UIElementEnum.AllTimeBest, ButtonMovePos.OriginalPos, (result) => { _gameOverProgressTask = result; }));
		}
	}
	
	public void StopProgress()
	{
		// User prefs are saved before the flag is set and the coroutines stop. When this is called
		// from GameOverProgress, StopAllCoroutines also ends that coroutine.
		Accessor.UserScript.SetUserPrefs();
		isProgressFinished = true;
		StopAllCoroutines();
	}
	
	IEnumerator CheckStepSkip()
	{
		// Polls once per frame until the sequence finishes.
		while(!isProgressFinished)
		{
			if(!_isStepSkipped)
			{
				if(CheckInput())
				{
					_isStepSkipped = true;
					
					if(_gameOverProgressTask2 != null)
					{
						_gameOverProgressTask2.Stop();
					}
					
					if(_gameOverProgressTask3 != null)
					{
						_gameOverProgressTask3.Stop();
					}
					
					// The step-specific skip runs only when a main task is set. A tap with no task
					// set stops only task2 and task3.
					if(_gameOverProgressTask != null)
					{
						_gameOverProgressTask.Stop();
						
						SkipStep();
					}
				}
			}
			
			yield return null;
		}
	}
	
	void SkipStep()
	{
		// Steps with no case here (high score, stars, leaderboards, screenshot) only have their
		// task stopped; nothing is moved to an end state.
		switch(_currentStepEnum)
		{
		case StepEnum.CountStarStep:
			SkipCountStarStep();
			break;
		case StepEnum.ShowMultiplierStep:
			SkipShowMultiplierStep();
			break;
		case StepEnum.CountMultiplierStarStep:
			SkipCountMultiplierStarStep();
			break;
		case StepEnum.MoveBestScoreBadge:
			SkipBestScoreBadgeStep();
			break;
		case StepEnum.MoveButtonsStep:
			SkipMoveButtonsStep();
			break;
		}
	}
	
	void SkipCountStarStep()
	{
		((UIElementTextMesh)Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.Star_Endgame)).SetTexts("0", true);
		
		// Shows the countdown's end value, then puts the user's total plus the session sparks
		// straight into the star text.
		Accessor.UIManagerScript.gameUIScript.UpdateStarText(Accessor.UserScript.totalSparkCount + Accessor.PlayerScript.sparkAmount);
	}
	
	void SkipShowMultiplierStep()
	{
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.MissionBadge).SetToSpecificPos(ButtonMovePos.OriginalPos);
	}
	
	void SkipCountMultiplierStarStep()
	{
	
	}
	
	void SkipBestScoreBadgeStep()
	{
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.AllTimeBest).SetToSpecificPos(ButtonMovePos.OriginalPos);
	}
	
	void SkipMoveButtonsStep()
	{
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.ButtonReplay).SetToSpecificPos(ButtonMovePos.OriginalPos);
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.ButtonShoppe).SetToSpecificPos(ButtonMovePos.OriginalPos);
		Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.ButtonHome).SetToSpecificPos(ButtonMovePos.OriginalPos);
	}
	
	bool CheckInput()
	{
		// True only on the frame that button 0 goes down, so holding it does not repeat the skip.
		if(Input.GetMouseButtonDown(0))
		{	
			return true;
		}

		return false;
	}

	public void SetCurrentStep(StepEnum step)
	{
		// Re-arms skipping for the new step.
		_isStepSkipped = false;
		_currentStepEnum = step;
	}
}
