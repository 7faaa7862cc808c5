using UnityEngine;

// The store list item: shows one ItemInfo and how much of it the player has.
public class StoreItem : MonoBehaviour
{
	public tk2dTextMesh titleText;
	public tk2dTextMesh priceText;
	public tk2dTextMesh descriptionText;
	public tk2dTextMesh amountText;

	public ItemInfo itemInfo;

	public void SetItemInfo(ItemInfo info)
	{
		itemInfo = info;
		titleText.SetAndCommitText(info.Display);
		priceText.SetAndCommitText(info.Price);
		descriptionText.SetAndCommitText(info.Description);
	}

	public void InitItemAmountOrLevel()
	{
		string key = itemInfo.Title;
		string amountOrLevel;
		// Power-up levels and the pack count are stored under the item title, as UserScript reads them.
		if (itemInfo.CategoryType == "powerups")
			amountOrLevel = (key == "power-up pack" ? "x" : "Lv ") + PlayerPrefs.GetInt(key);
		// Companions are owned when their key holds 1, costumes and colours when their key exists.
		else if (itemInfo.CategoryType == "companions" ? PlayerPrefs.GetInt(key) == 1 : PlayerPrefs.HasKey(key))
			amountOrLevel = "owned";
		else
			amountOrLevel = string.Empty;
		amountText.SetAndCommitText(amountOrLevel);
	}
}
