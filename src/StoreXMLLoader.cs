/*
 * Requests the store XML from a remote URL, the streaming-assets file and a saved copy all at
 * once, then sets the static currentStoreAsset for StoreScript. The remote text wins when it loads
 * without error. Otherwise the streaming-assets file is used, and failing that the built-in
 * Resources asset. The object survives scene loads so its coroutine can finish.
 */
using UnityEngine; 
using System; 
using System.Collections; 

public class StoreXMLLoader : MonoBehaviour 
{
	string url = "https://www.storeitems.example/StoreItemsUni.xml";

	private WWW wGlobal;
	private WWW wLocal;
	private WWW wSaved;
	private WWW wCurrent;

	/// <summary>
	/// Stays null until LoadStoreXML finishes; StoreScript reads null as a cue to use its Resources
	/// copy.
	/// </summary>
	public static string currentStoreAsset;
	
	private bool isGlobalError;

	void Awake()
	{
		DontDestroyOnLoad(this);

		wLocal = new WWW ("file://" + Application.streamingAssetsPath + "/StoreItems.xml");
		wSaved = new WWW ("file://" + Application.persistentDataPath + "/StoreItems.xml");
		// Current UTC ticks are appended so that each request URL differs from earlier ones.
		wGlobal = new WWW (url + "?t=" + DateTime.UtcNow.Ticks.ToString());

		StartCoroutine (LoadStoreXML());
	}

	public IEnumerator LoadStoreXML()
	{
		// All three are awaited, so the saved copy is read in full before it is compared.
		yield return wLocal;
		yield return wGlobal;
		yield return wSaved;

		if(string.IsNullOrEmpty(wGlobal.error))
		{
			currentStoreAsset = wGlobal.text;

			// The saved copy is used only for this comparison. It is rewritten when it failed to
			// load or differs from the remote text.
			if(!string.IsNullOrEmpty(wSaved.error) || !wGlobal.text.Equals(wSaved.text))
			{
				System.IO.File.WriteAllBytes(Application.persistentDataPath + "/StoreItems.xml", wGlobal.bytes);
			}
		}
		else if(string.IsNullOrEmpty (wLocal.error))
		{
			currentStoreAsset = wLocal.text;
		}
		else
		{
			TextAsset xmlFile = Resources.Load("StoreItems") as TextAsset;
			currentStoreAsset = xmlFile.ToString();
		}
	}
}
