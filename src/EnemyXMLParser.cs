using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class EnemyXMLParser
{
	// A walking enemy of CharacterInfo: the map it lives on and the kills there that unlock it.
	class EnemyUnlock
	{
		public EnemyNameEnum name;
		public MapEnum map;
		public int unlockKills;
	}

	static List<EnemyUnlock> _enemyUnlocks;

	public static void InitEnemiesFromXML()
	{
		// CharacterInfo is a built-in resource that does not change, so it is read once.
		if (_enemyUnlocks != null) return;
		TextAsset characterInfo = Resources.Load("CharacterInfo") as TextAsset;
		_enemyUnlocks = XDocument.Parse(characterInfo.ToString()).Descendants("character")
			.Where(val => val.Attribute("type").Value == "WalkingEnemy")
			.Select(val => new EnemyUnlock {
				name = TypeIdentifier.IdentifyEnemyName(val.Attribute("name").Value),
				map = (MapEnum)System.Enum.Parse(typeof(MapEnum), val.Attribute("map").Value),
				unlockKills = int.Parse(val.Attribute("unlockKills").Value) })
			.ToList();
	}

	public static List<EnemyNameEnum> GetUnlockedEnemyNameList(int killCount, MapEnum map)
	{
		return _enemyUnlocks.Where(val => val.map == map && val.unlockKills <= killCount).Select(val => val.name).ToList();
	}
}
