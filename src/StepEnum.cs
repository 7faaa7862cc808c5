// The steps of the game-over progress; a tap skips the current one.
public enum StepEnum
{
    NONE,
    MoveHighScoreStep,
    ShowStarEndGame,
    ShowLeaderboards,
    CountStarStep,
    ShowMultiplierStep,
    CountMultiplierStarStep,
    MoveBestScoreBadge,
    MoveButtonsStep,
    ShowScreenShotStep
}
