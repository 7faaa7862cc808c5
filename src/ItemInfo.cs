[System.Serializable]
public class ItemInfo
{
	// Title is the item's PlayerPrefs key, Display the name shown for it.
	public string Title, Display, Price, Description, CategoryName, CategoryType;

	public ItemInfo(string title, string display, string price, string description, string categoryName, string categoryType)
	{
		Title = title;
		Display = display;
		Price = price;
		Description = description;
		CategoryName = categoryName;
		CategoryType = categoryType;
	}
}
