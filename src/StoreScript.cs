/*
 * Builds the store list at startup. It parses store items from XML, loads the title and item
 * prefabs from Resources, then lays out titles and their items top to bottom under this object,
 * between topBound and bottomBound markers. Awake's order matters: the lists and camera bounds
 * must exist before parsing and layout, and every item must be parsed before InstantiateStore
 * matches items to titles. sectionStartPos records, per section, the offset from its title to the
 * container. Start and StartScene refresh the star counter through SI-prefixed formatting.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;

using System.Linq;

public class StoreScript : MonoBehaviour 
{
	public float storeTitleIntervalFromTop;
	
    public float zInterval;
    public float TitleHeight;
	public float ItemHeight;
    
    public GameObject topBound;
    public GameObject bottomBound;
    
	public List<ItemInfo> itemInfoList;
	public List<StoreItem> storeItemList;
	
	public int MaxUpgradeLevelLimit = 3;
	
	private GameObject storeItemPrefab;
	private List<GameObject> titlePrefabs;
	public GameObject LumPrefab;
	public GameObject ColorPrefab;
    public GameObject SkipObjectivePrefab;
    public GameObject CompanionPrefab;
	
    private float halfTitleHeight;
    private float halfItemHeight;
	
	public Vector3 CameraTopWorld;
	public Vector3 CameraBottomWorld;
	
	/// <summary>
	/// Keyed by the leading digit of each title prefab's name; a repeated digit makes
	/// Dictionary.Add throw.
	/// </summary>
	public Dictionary<StoreSectionEnum, Vector3> sectionStartPos;
	
	// AWAKE METHOD __________________________________________________________________________
	void Awake() 
	{
        // The halves centre titles and items on their slots during layout.
        halfItemHeight = ItemHeight / 2;
        halfTitleHeight = TitleHeight / 2;

		// Needs Camera.main; the camera's top edge decides where the first title goes.
		InitCameraBounds();
        
		itemInfoList = new List<ItemInfo>();
		storeItemList = new List<StoreItem>();
		titlePrefabs = new List<GameObject>();
		sectionStartPos = new Dictionary<StoreSectionEnum, Vector3>();
        LumXMLParser.InitLumsFromXML();
				
		// Must follow the list creation above, because parsing adds to itemInfoList.
		LoadItemInfosFromXML();
		
		LoadPrefabsFromResources();
		
		LoadCategoryTitles();
		
		// Layout runs last, after the items, prefabs and titles are loaded.
		InstantiateStore();
	}
	
	void Start()
	{
		SetStoreCount();
	}
	
	public void SetStoreCount()
	{
		((UIElementTextMesh)Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.StarCounter)).SetTexts(SIPrefixedString.ToSIPrefixedString(Accessor.UserScript.totalSparkCount), true);
	}
	
	public void SetStarCount(int newStarCount)
	{
		((UIElementTextMesh)Accessor.UIElementManagerScript.GetUIElement(UIElementEnum.StarCounter)).SetTexts(SIPrefixedString.ToSIPrefixedString(newStarCount), true);
	}
	
	public void StartScene()
	{
		Vector3 defaultStorePos = Vector3.zero;
		defaultStorePos.y -= storeTitleIntervalFromTop;
		
		// Resets the container to the origin, then shows the user's star total.
		this.transform.position = Vector3.zero;
		
		SetStarCount(Accessor.UserScript.totalSparkCount);
	}
	
	void InitCameraBounds()
	{
		// Screen point (0, height) is the top-left corner; InstantiateStore uses only its y, as
		// the top edge in world space.
		CameraTopWorld = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		CameraBottomWorld = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
	}
	
	public void InitStoreContainerPosition()
	{
		Vector3 storePos = this.transform.position;
		storePos.y = 0;
		this.transform.position = storePos;
	}
	
	public void InitItemAmounts()
	{
		foreach(StoreItem storeItem in storeItemList)
		{
			storeItem.InitItemAmountOrLevel();
		}
	}
	
	void LoadCategoryTitles()
	{
		var temp = Resources.LoadAll("StorePrefabs/Titles", typeof(GameObject));
		
		foreach(var val in temp) 
		{
			titlePrefabs.Add((GameObject) val);	
		}
	}
	
	void LoadPrefabsFromResources()
	{
		storeItemPrefab = Resources.Load("StorePrefabs/Items/shop_listItem") as GameObject;
		LumPrefab = Resources.Load("StorePrefabs/Items/mon_lum") as GameObject;
		ColorPrefab = Resources.Load("StorePrefabs/Items/color_shop_listItem") as GameObject;
        SkipObjectivePrefab = Resources.Load("StorePrefabs/Items/skipObjective_listItem") as GameObject;
        CompanionPrefab = Resources.Load("StorePrefabs/Items/companion_shop_listItem") as GameObject;
	}

	void InstantiateStore()
	{
		GameObject categoryTitle;
		
		// Layout starts storeTitleIntervalFromTop below the camera's top edge. topBound is then
		// raised by the same interval, so it sits at the top edge itself.
		Vector3 instantiationPos = new Vector3(this.transform.position.x, CameraTopWorld.y - storeTitleIntervalFromTop, zInterval);
		
		topBound = new GameObject("topBound");
		topBound.transform.position = instantiationPos;
		topBound.transform.parent = transform;
		Vector3 newBoundPos = topBound.transform.position;
		newBoundPos.y += storeTitleIntervalFromTop;
		topBound.transform.position = newBoundPos;
		
		// INSTANTIATE CATEGORY TITLES
		instantiationPos.y -= TitleHeight;
		foreach(GameObject titlePrefab in titlePrefabs)
		{		
			categoryTitle = Instantiate(titlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            
			// The prefab name's first character gives the section (a non-digit yields -1), and its
			// first two characters are dropped for the display name. For example, "2_Colors"
			// becomes section 2 and the name "Colors".
			StoreSectionEnum section = (StoreSectionEnum)char.GetNumericValue(titlePrefab.name[0]);
			categoryTitle.name = titlePrefab.name.Remove(0, 2);
			
			categoryTitle.transform.position = instantiationPos;
			categoryTitle.transform.parent = transform;

			tk2dTextMesh tempMesh = categoryTitle.transform.GetChild(0).GetComponent< tk2dTextMesh>();
            // The upper-cased name goes through GetTextWithProperLanguage and is written to both
            // text meshes, which must sit on the title's first two children.
            string temp = categoryTitle.name.ToUpper().GetTextWithProperLanguage();
			tempMesh.SetAndCommitText(temp.ToUpper());
			
			tempMesh = categoryTitle.transform.GetChild(1).GetComponent< tk2dTextMesh>();
			tempMesh.SetAndCommitText(temp.ToUpper());

			// Stores the offset from this title to the container's position at layout time.
			sectionStartPos.Add(section, transform.position - categoryTitle.transform.position);

			instantiationPos.y -= halfTitleHeight;
			// An item matches when its category name contains the title name, so one item can sit
			// under several titles whose names it contains.
			foreach(ItemInfo itemInfo in itemInfoList.Where(val => val.CategoryName.Contains(categoryTitle.name)))
			{
				instantiationPos.y -= halfItemHeight;
				InstantiateStoreItem(itemInfo, instantiationPos, categoryTitle);
				instantiationPos.y -= halfItemHeight;
			}
            instantiationPos.y -= halfTitleHeight;
        }

        // Undoes the last half-title step, so bottomBound is measured from the last item's lower
        // edge and then lowered by the top interval.
        instantiationPos.y += halfTitleHeight;

        bottomBound = new GameObject("bottomBound");
        bottomBound.transform.position = instantiationPos;
		bottomBound.transform.parent = transform; 
        newBoundPos = bottomBound.transform.position;
        newBoundPos.y -= storeTitleIntervalFromTop;
        bottomBound.transform.position = newBoundPos;
	}

	void InstantiateStoreItem(ItemInfo itemInfo, Vector3 position, GameObject parent) 
	{
		// Adds the prefab's own x offset. Parenting each item to its title keeps it with its
		// section.
		position.x += storeItemPrefab.transform.position.x; 
		GameObject storeItem = Instantiate(storeItemPrefab, position, Quaternion.identity) as GameObject;
		storeItem.transform.parent = parent.transform ;
		StoreItem storeItemScript = storeItem.GetComponent<StoreItem>();
		storeItemScript.SetItemInfo(itemInfo);
		storeItemList.Add(storeItemScript);
	}
	
	void LoadItemInfosFromXML()
	{	
		XDocument xmlDoc;
		// Uses the XML chosen by StoreXMLLoader once that loader has set it, else the built-in
		// StoreItems asset.
		if(StoreXMLLoader.currentStoreAsset != null)
		{
			xmlDoc = XDocument.Parse(StoreXMLLoader.currentStoreAsset);
		}
		else
		{
			TextAsset xmlFile = Resources.Load("StoreItems") as TextAsset;
			xmlDoc = XDocument.Parse(xmlFile.ToString());	
		}

		// Reads every category and shopitem element at any depth. A missing name, type, title,
		// price, description or display attribute makes Attribute return null, and .Value then
		// throws.
		for(int i = 0; i < xmlDoc.Descendants("category").Count(); i++)
		{
			XElement category = xmlDoc.Descendants("category").ElementAt(i);
			string categoryName = category.Attribute("name").Value;
			string categoryType = category.Attribute("type").Value;

			for(int j = 0; j < category.Descendants("shopitem").Count(); j++)
			{
				XElement itemElem = category.Descendants("shopitem").ElementAt(j);
				string title = itemElem.Attribute("title").Value;
				string itemPrice = itemElem.Attribute("price").Value;
				string description = itemElem.Attribute("description").Value;
				string dispVar = itemElem.Attribute("display").Value;
				
				itemInfoList.Add(new ItemInfo(title, dispVar, itemPrice, description, categoryName, categoryType));
			}
		}
		
		// Owned items are loaded only after all item infos exist.
		Accessor.UserScript.LoadOwnedLums();
        Accessor.UserScript.LoadOwnedColors();
        Accessor.UserScript.LoadOwnedCompanions();
	}
}
