using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class LumXMLParser
{
	// The costume ("lum") titles of the store data, in store order.
	public static List<string> lumNameList;

	public static void InitLumsFromXML()
	{
		// The same source as the store: the loaded store list when there is one, else the built-in resource.
		string storeXml = StoreXMLLoader.currentStoreAsset ?? (Resources.Load("StoreItems") as TextAsset).ToString();
		lumNameList = XDocument.Parse(storeXml).Descendants("category")
			.Where(val => val.Attribute("type").Value == "costumes")
			.Descendants("shopitem").Select(val => val.Attribute("title").Value).ToList();
	}
}
