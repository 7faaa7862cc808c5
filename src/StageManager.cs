using UnityEngine;

// Survival and bonus stages take turns; the bonus stage and the wave start that follows it are not part of the
// game code here, so this keeps the state they would read.
public class StageManager : MonoBehaviour
{
	public StageTypeEnum curStageType;

	public void ProceedToNextStage ()
	{
		curStageType = curStageType == StageTypeEnum.SurvivalStage ? StageTypeEnum.BonusStage : StageTypeEnum.SurvivalStage;
	}
}
