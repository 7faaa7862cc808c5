/*
 * Loads and saves the player's persistent progress through Unity PlayerPrefs and holds it in
 * public fields that other scripts reach through Accessor. On Awake it seeds missing default keys,
 * reads the CharacterInfo XML from Resources to sort character names into walking enemies,
 * obstacles and bosses, and then reads each stored value. That order matters because the kill
 * counts and name lists must exist before ownership is worked out. Writes go through
 * Accessor.PlayerPrefsManagerScript, while reads call PlayerPrefs directly. End-of-run saving
 * happens in SetUserPrefs, which a flag limits to once per game until InitNewGame clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class UserScript : MonoBehaviour
{
	/// <summary>
	/// Character names from the XML, split by their type attribute, filled by XmlToStringList and
	/// then used as PlayerPrefs keys when ownership is loaded.
	/// </summary>
	List<string> allMonomonsStringList, allObstaclesStringList, allBossesStringList;
	/// <summary>
	/// Holds walking enemies with a key, kill-unlocked enemies, obstacles and bosses, so it covers
	/// more than walking enemies.
	/// </summary>
	public List<EnemyNameEnum> ownedMonomonsList;
	public List<ObstacleType> unlockedObstacles;
	public List<EnemyNameEnum> unlockedBossList;
	/// <summary>
	/// Prefab Transforms from Resources/MonPrefabs; LoadOwnedMonsters looks prefabs up here by
	/// name.
	/// </summary>
	public List<Transform> allMonomonsList;
	public int OwnedBonusCount;
	public Dictionary<BonusTypeEnum, int> BonusLevelDict;
	public List<CompanionTypeEnum> ownedCompanionList;
	public List<string> ownedCompanionStringList;
	public List<string> ownedLumTypesList;
	public List<string> ownedColorTypesList;
	/// <summary>
	/// Filled in the same order as allMonomonsStringList, one prefab per walking-enemy name.
	/// </summary>
	public List<GameObject> monomonPrefabsList;
	/// <summary>
	/// Index 0, 1 and 2 hold the Forest, Cave and Mountain totals; LoadTotalKills and
	/// SetTotalKillCount both use this order.
	/// </summary>
	public List<int> totalKillCountList;
	public int totalSparkCount, highScore, multiplier, totalExperience;
	public bool HighScoreSaved {get; private set;}

	/// <summary>
	/// Set once SetUserPrefs has saved, so a second call in the same game returns early and sparks
	/// are not added twice.
	/// </summary>
	bool isSetPlayerPrefsBefore;


	public string lumTypeString;
	public string colorString;
	public string companionString;

	public bool isValCompanionPopUpShown;

	public bool isBlueColorSetOneTime;
	public bool isErosSetOneTime;

	void Awake()
	{
		allMonomonsStringList = new List<string>();
		allObstaclesStringList = new List<string>();
		allBossesStringList = new List<string>();

		monomonPrefabsList = new List<GameObject>();
		totalKillCountList = new List<int>();
		BonusLevelDict = new Dictionary<BonusTypeEnum, int>();

		// Runs before the XML is read, because LoadOwnedMonsters later matches XML names against
		// these prefabs.
		LoadAllMonstersFromResources();

		DontDestroyOnLoad(this);

		// Runs on every launch. FirstInitialize runs only when CheckIfCloudActive returns false,
		// so in that case its defaults are not seeded here.
		DefaultInitialize ();

		if(!Accessor.PlayerPrefsManagerScript.CheckIfCloudActive())
		FirstInitialize();

		// The name lists and EnemyXMLParser must be ready before LoadPlayerPrefs, which iterates
		// them and asks EnemyXMLParser for unlocks.
		LoadMonomonsStringList();
		LoadPlayerPrefs();
	}


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void LoadAllMonstersFromResources()
	{
		// Everything under MonPrefabs is loaded as a Transform and added to allMonomonsList.
		UnityEngine.Object[] monList = Resources.LoadAll("MonPrefabs", typeof(Transform));
		foreach (UnityEngine.Object Monster in monList)
		{
			allMonomonsList.Add(Monster as Transform);
		}
	}

	void LoadMonomonsStringList()
	{
		UnityEngine.Object characterInfo = Resources.Load("CharacterInfo", typeof(TextAsset));
		XDocument doc = XDocument.Parse(characterInfo.ToString());
		XmlToStringList(doc);
		EnemyXMLParser.InitEnemiesFromXML();

	}

	void LoadPlayerPrefs()
	{
		// Must come before LoadOwnedMonsters, which walks totalKillCountList to grant enemies
		// unlocked by kills.
		LoadTotalKills();
		LoadLumType();
		LoadColor();
		LoadCompanionType();

		LoadPlayerSparks();
		LoadOwnedMonsters();
		LoadUnlockedBosses();
		LoadUnlockedObstacles();
		LoadHighScore();
		LoadMultiplier();
		LoadOwnedBonuses();
	}

	public void InitNewGame()
	{
		isSetPlayerPrefsBefore = false;
	}

	public void LoadOwnedLums()
	{
		ownedLumTypesList = new List<string> ();
		// A store item counts as owned when a PlayerPrefs key equal to its Title exists, whatever
		// its value; LoadOwnedColors uses the same rule for colors.
		foreach(ItemInfo val in Accessor.StoreScript.itemInfoList.Where(val=> val.CategoryType == "costumes"))
		{
			if(PlayerPrefs.HasKey(val.Title))
			{
				ownedLumTypesList.Add(val.Title);
			}
		}
	}

	public void LoadOwnedColors()
	{
		ownedColorTypesList = new List<string> ();
		foreach(ItemInfo val in Accessor.StoreScript.itemInfoList.Where(val=> val.CategoryType == "colors"))
		{
			if(PlayerPrefs.HasKey(val.Title))
			{
				ownedColorTypesList.Add(val.Title);
			}
		}
	}

	void LoadMultiplier()
	{
		// Defaults to 1 when the key is absent, so an unset multiplier never scales by zero.
		multiplier = PlayerPrefs.GetInt("Multiplier", 1);
	}

	void LoadHighScore()
	{
		highScore = PlayerPrefs.GetInt("HighScore");
	}

	void LoadTotalKills()
	{
		totalKillCountList.Add(PlayerPrefs.GetInt("TotalKillCount_Forest"));
		totalKillCountList.Add(PlayerPrefs.GetInt("TotalKillCount_Cave"));
		totalKillCountList.Add(PlayerPrefs.GetInt("TotalKillCount_Mountain"));
	}
		
	void LoadPlayerSparks()
	{
		totalSparkCount = PlayerPrefs.GetInt("Sparks", 0);
		// A negative stored total is replaced by 10000 and written back, so the next launch reads
		// the repaired value.
		if (totalSparkCount < 0) 
		{
			totalSparkCount = 10000;
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("Sparks", totalSparkCount);
		}
	}

	void LoadLumType()
	{
		lumTypeString = PlayerPrefs.GetString("LumType", string.Empty);
	}

	void LoadColor()
	{
		colorString = PlayerPrefs.GetString("ColorType", string.Empty);
	}

	void LoadCompanionType()
	{
		companionString = PlayerPrefs.GetString("CompanionType", string.Empty);
	}

	void LoadOwnedMonsters()
	{
		foreach(string monster in allMonomonsStringList) //Tüm isimleri dön.
		{
			string monsterName = monster;
			//Oyuna ekle.
			monomonPrefabsList.Add(allMonomonsList.Where(val => val.name == monsterName).First().gameObject);
			if(PlayerPrefs.HasKey(monsterName))
			{
				ownedMonomonsList.Add(TypeIdentifier.IdentifyEnemyName(monsterName));
			}
		}
			

		// Map index i is cast to MapEnum i+1, so index 0 (Forest kills) asks for map value 1.
		// Every enemy unlocked there is owned, and its key is written so it stays owned even if
		// kill counts change.
		for(int i = 0; i < totalKillCountList.Count; i++)
		{
			List<EnemyNameEnum> unlockedEnemies = EnemyXMLParser.GetUnlockedEnemyNameList(totalKillCountList[i], (MapEnum)(i+1));

			foreach(EnemyNameEnum name in unlockedEnemies)
			{
				if ( ! ownedMonomonsList.Contains( name ) )
				{
					ownedMonomonsList.Add(name);

					if ( ! PlayerPrefs.HasKey(name.ToString() ))
					{
						Accessor.PlayerPrefsManagerScript.SetPlayerPref(name.ToString(),1);
					}
				}
			}
		}

	}

	void LoadUnlockedObstacles()
	{
		foreach(string obstacle in allObstaclesStringList)
		{
			if(PlayerPrefs.HasKey(obstacle))
			{
				ObstacleType ObstacleName = TypeIdentifier.IdentifyObstacleName(obstacle);
				// The duplicate check is made against unlockedObstacles, and each new obstacle is
				// also added to ownedMonomonsList as an enemy name.
				if(!unlockedObstacles.Contains(ObstacleName))
				{
					ownedMonomonsList.Add(TypeIdentifier.IdentifyEnemyName(obstacle));
					unlockedObstacles.Add(ObstacleName);
				}
			}
		}
	}

	void LoadUnlockedBosses()
	{
		// Rebuilt from scratch. A boss counts only if its name exists as a key, and each boss is
		// added to both the boss list and the owned list.
		unlockedBossList = new List<EnemyNameEnum>();
		EnemyNameEnum bossName;
		foreach(string boss in allBossesStringList)
		{
			bossName = TypeIdentifier.IdentifyEnemyName(boss);
			if(PlayerPrefs.HasKey(boss) && !unlockedBossList.Contains(bossName))
			{
				unlockedBossList.Add(TypeIdentifier.IdentifyEnemyName(boss));
				ownedMonomonsList.Add(bossName);
			}
		}
	}

	public void LoadOwnedBonuses()
	{
		// The pack count and each bonus level default to 0 when their keys are absent.
		OwnedBonusCount = PlayerPrefs.GetInt("power-up pack");
		BonusLevelDict.Clear();
		foreach(Bonus val in Accessor.BonusManagerScript.bonusList)
		{
			BonusTypeEnum bonusType = val.bonusType;
			int Level = PlayerPrefs.GetInt(TypeIdentifier.GetBonusName(bonusType));
			// Dictionary.Add throws if bonusList holds the same bonusType twice; the Clear above
			// lets this method be called again.
			BonusLevelDict.Add(bonusType, Level);
		}

	}

	public void LoadOwnedCompanions()	//THIS FUNCTION IS CALLED AFTER ACCESSOR. THAT'S WHY WE CAN LOAD THE VARIABLE FROM HERE.
	{
		ownedCompanionStringList = new List<string>();
		ownedCompanionList = new List<CompanionTypeEnum>();
		foreach(CompanionBase val in Accessor.CompanionManagerScript.companionBaseList)
		{
			// Ownership needs the stored value to be exactly 1. A missing key reads as 0, so that
			// companion is skipped.
			if (PlayerPrefs.GetInt(val.companionType.ToString()) == 1)
			{
				ownedCompanionList.Add(val.companionType);
				ownedCompanionStringList.Add(val.companionType.ToString());
			}
		}
	}

	/// <summary>
	/// Returns a new list each call, so callers can change it without touching the stored fields.
	/// The list holds the owned list, then every unlocked obstacle converted to an enemy name, and
	/// always ends with mon_lum.
	/// </summary>
	public List<EnemyNameEnum> GetOwnedMonomonListForSpecies()
	{
		List<EnemyNameEnum> ownedMonomons = new List<EnemyNameEnum>();
		ownedMonomons.AddRange(ownedMonomonsList);
		ownedMonomons.AddRange(unlockedObstacles.Select(v=> TypeIdentifier.IdentifyEnemyName(v.ToString())).ToList());
		ownedMonomons.Add(EnemyNameEnum.mon_lum);

		return ownedMonomons;
	}

	List<EnemyNameEnum> LoadCharacterList()
	{
		List<EnemyNameEnum> tmpList = new List<EnemyNameEnum>();
		foreach (Transform val in allMonomonsList)
		{
			if (PlayerPrefs.HasKey(val.name))
			{
				tmpList.Add(TypeIdentifier.IdentifyEnemyName(val.name));
			}
		}
		return tmpList;
	}

	void XmlToStringList(XDocument doc)
	{
		foreach (var val in doc.Descendants("character"))
		{
			// Elements with any other type are ignored. An element with no type or name attribute
			// makes Attribute return null, and reading .Value then throws.
			if (val.Attribute("type").Value == "WalkingEnemy")
			{
				allMonomonsStringList.Add(val.Attribute("name").Value);
			}
			else if (val.Attribute("type").Value == "Obstacle")
			{
				allObstaclesStringList.Add(val.Attribute("name").Value);
			}
			else if (val.Attribute("type").Value == "Boss")
			{
				allBossesStringList.Add(val.Attribute("name").Value);
			}
		}
	}

	void OnApplicationQuit()
	{
		// SetUserPrefs may already have run this game and return early; achievements are still
		// saved on the next line either way.
		SetUserPrefs();
		Accessor.AchievementsManagerScript.SaveCurAchievementStateToPlayerPrefs();
	}

	public void SetUserPrefs()
	{
		if (isSetPlayerPrefsBefore) return;
		// Only the first call per game gets past the guard, because SetTotalSparksCollected adds
		// this run's sparks to the total. For example, 1000 stored plus 250 collected saves 1250,
		// and a second pass would save 1500.
		Accessor.MapManagerScript.SaveCurMap();

		SetTotalSparksCollected();
		SetTotalKillCount();

		Accessor.AchievementsManagerScript.SaveCurAchievementStateToPlayerPrefs();

		// CheckHighScore also clears HighScoreSaved when the score is beaten; SetHighScore sets it
		// back to true once the score is stored.
		if (CheckHighScore())
		{
			SetHighScore();
		}

		isSetPlayerPrefsBefore = true;
	}

	public void SetSpecificPlayerPref(PlayerPrefType type, int value)
	{
		// Only PlayerPrefType.Bonus is handled; any other type writes nothing.
		switch (type)
		{
			case PlayerPrefType.Bonus:
				Accessor.PlayerPrefsManagerScript.SetPlayerPref("power-up pack", value);
				break;
		}
	}

	public void SetPlayerPrefsInPause()
	{
		Accessor.CharacterUnlockScript.SetUnlockedToSpeciesContainer();
		Accessor.AchievementsManagerScript.SaveCurAchievementStateToPlayerPrefs();
		Accessor.MapManagerScript.SaveCurMap();
	}

	public void SetExperience(int value)
	{
		totalExperience = value;
	}

	public void IncreaseMultiplier()
	{
		// Stores the next value before bumping the field. For example, a multiplier of 3 stores 4,
		// and the field then becomes 4.
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("Multiplier", multiplier+1);
		multiplier ++;
	}

	public bool CheckHighScore()
	{
		// A score equal to highScore counts as not beaten; both tests compare strictly.
		if (Accessor.PlayerScript.GetScore() > highScore) 
		{
			HighScoreSaved = false;
		}
		if(Accessor.PlayerScript.GetScore() > highScore) return true;
		return false;
	}

	void SetHighScore()
	{
		highScore = Accessor.PlayerScript.GetScore();
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("HighScore", Accessor.PlayerScript.GetScore());
		// highScore is assigned first, so the value passed here is this run's score.
		FBConnector.Instance.CompareUserScriptScore(highScore);
		HighScoreSaved = true;
	}

	public void SetTotalKillCount()
	{
		// Needs totalKilledEnemyList to hold at least three entries, in Forest, Cave, Mountain
		// order.
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("TotalKillCount_Forest",Accessor.PlayerScript.totalKilledEnemyList[0]);
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("TotalKillCount_Cave",Accessor.PlayerScript.totalKilledEnemyList[1]);
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("TotalKillCount_Mountain",Accessor.PlayerScript.totalKilledEnemyList[2]);
	}

	void SetTotalSparksCollected()
	{
		totalSparkCount += Accessor.PlayerScript.sparkAmount;
		Accessor.PlayerPrefsManagerScript.SetPlayerPref("Sparks", totalSparkCount);
	}

	public void SetTotalSparkCount(int totalSparks)
	{
	// These two setters change only the in-memory total. It is written when
	// SetTotalSparksCollected runs during SetUserPrefs.
	totalSparkCount = totalSparks;
	}

	public void AddTotalSparkCount(int addNum)
	{
		totalSparkCount += addNum;
	}

	//This methode is to initialize the project for the first time.
	void FirstInitialize()
	{	
		//For managing development easy, added new variables to PlayerPrefs.Also it do no harm to use this method in the release build as long as there is no change on variables which is in PlayerPrefs. If there is any change that must be done, do not add those variables into PlayerPrefs.
		if(!PlayerPrefs.HasKey("Multiplier"))
		{
			// Each default is written only when its key is absent, so stored progress is never
			// overwritten. New installs start with 1000 sparks, 10 power-up packs and every bonus
			// at level 0.
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("Multiplier", 1);
		}
		if(!PlayerPrefs.HasKey("HighScore"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("HighScore", 0);
		}
		if(!PlayerPrefs.HasKey("Sparks"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("Sparks", 1000);
		}
		if(!PlayerPrefs.HasKey("power-up pack"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("power-up pack", 10);
		}
		if(!PlayerPrefs.HasKey("shield"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("shield", 0);
		}
		if(!PlayerPrefs.HasKey("blast"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("blast", 0);
		}
		if(!PlayerPrefs.HasKey("energize"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("energize", 0);
		}
		if(!PlayerPrefs.HasKey("frost"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("frost", 0);
		}
		if(!PlayerPrefs.HasKey("magnet"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("magnet", 0);
		}
		if(!PlayerPrefs.HasKey("timer"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("timer", 0);
		}
	}

	//This methode is to initialize up to date datas.
	void DefaultInitialize()
	{

		// Each starting character, color and costume is granted by writing its key with value 1.
		// LoadOwnedMonsters, LoadOwnedColors and LoadOwnedLums treat a present key as owned.
		if(!PlayerPrefs.HasKey("mon_lum"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_lum", 1);
		}
		if(!PlayerPrefs.HasKey("mon_c1"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_c1", 1);
		}
		if(!PlayerPrefs.HasKey("mon_c3"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_c3", 1);
		}
		if(!PlayerPrefs.HasKey("mon_c11"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_c11", 1);
		}
		if(!PlayerPrefs.HasKey("mon_c13"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_c13", 1);
		}
		if(!PlayerPrefs.HasKey("mon_c14"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_c14", 1);
		}
		if(!PlayerPrefs.HasKey("mon_m7"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_m7", 1);
		}
		if(!PlayerPrefs.HasKey("mon_m3"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_m3", 1);
		}
		if(!PlayerPrefs.HasKey("mon_m2"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_m2", 1);
		}
		if(!PlayerPrefs.HasKey("mon_m11"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_m11", 1);
		}
		if(!PlayerPrefs.HasKey("mon_m12"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_m12", 1);
		}
		if(!PlayerPrefs.HasKey("mon_w1"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_w1", 1);
		}
		if(!PlayerPrefs.HasKey("mon_w5"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_w5", 1);
		}
		if(!PlayerPrefs.HasKey("mon_w6"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_w6", 1);
		}
		if(!PlayerPrefs.HasKey("mon_w11"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_w11", 1);
		}
		if(!PlayerPrefs.HasKey("mon_w12"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("mon_w12", 1);
		}
			
		if(!PlayerPrefs.HasKey("ColorType"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("ColorType", "blueColor");
		}

		if(!PlayerPrefs.HasKey("blueColor"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("blueColor", 1);
		}
		if(!PlayerPrefs.HasKey("redColor"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("redColor", 1);
		}
		if(!PlayerPrefs.HasKey("lum"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("lum", 1);
		}
		if(!PlayerPrefs.HasKey("LumType"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("LumType", "lum");
		}
		// Reads the value that may have just been seeded, so lumTypeString is set before
		// LoadPlayerPrefs reads it again.
		LoadLumType();

		// Only the key's presence matters here, so any stored value marks the popup as shown.
		if(!PlayerPrefs.HasKey("ValCompanionPopUpShown")) 
		{
			isValCompanionPopUpShown = false;
		}
		else
		{
			isValCompanionPopUpShown = true;
		}

		// A one-time step: if BlueColorSet is absent, ColorType is forced to blueColor even when a
		// color was already stored. The marker key keeps it from running again, and LoadColor
		// refreshes colorString.
		if(!PlayerPrefs.HasKey("BlueColorSet"))
		{
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("ColorType", "blueColor");
			Accessor.PlayerPrefsManagerScript.SetPlayerPref("BlueColorSet", 1);
			LoadColor();
		}
	}
}
