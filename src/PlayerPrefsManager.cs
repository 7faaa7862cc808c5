using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
	// Every save goes to PlayerPrefs and, while a cloud save is active, to the cloud store as well.
	public void SetPlayerPref(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		if (CheckIfCloudActive()) CloudStore.Set(key, value);
	}

	public void SetPlayerPref(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		if (CheckIfCloudActive()) CloudStore.Set(key, value);
	}

	public bool CheckIfCloudActive()
	{
		return CloudStore.isAvailable;
	}
}
