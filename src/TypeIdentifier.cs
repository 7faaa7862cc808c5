using System;

public static class TypeIdentifier
{
	// The bonus names are the PlayerPrefs keys of the power-up levels ("shield", "blast", ...), so the
	// enum member names are used as they are.
	public static string GetBonusName(BonusTypeEnum bonusType)
	{
		return bonusType.ToString();
	}

	public static EnemyNameEnum IdentifyEnemyName(string name)
	{
		return (EnemyNameEnum)Enum.Parse(typeof(EnemyNameEnum), name);
	}

	public static ObstacleType IdentifyObstacleName(string name)
	{
		return (ObstacleType)Enum.Parse(typeof(ObstacleType), name);
	}
}
