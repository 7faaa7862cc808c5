using UnityEngine;

// Starting difficulty of a survival stage, copied by WaveScript.
public class SurvivalStageSettingsScript : MonoBehaviour
{
	public float WaveTime;
	public float MinEnemyCount;
	public float EnemyCountConst;
	public float MinTimeForEnemyReachTarget;
	public float MaxTimeForEnemyReachTarget;
}
