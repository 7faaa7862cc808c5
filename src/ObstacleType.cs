// The obstacles of CharacterInfo.xml (also members of EnemyNameEnum).
public enum ObstacleType
{
	obstacle_rock,
	obstacle_log
}
