using UnityEngine;

public class MapManager : MonoBehaviour
{
	public MapEnum curMap = MapEnum.forest;

	public void SaveCurMap ()
	{
		Accessor.PlayerPrefsManagerScript.SetPlayerPref ("CurMap", (int)curMap);
	}

	// Moves to the next map (forest, cave, mountain, then forest again); saveMap also stores it.
	public void SetNewMap (bool saveMap)
	{
		curMap = (MapEnum)((int)curMap % 3 + 1);
		if (saveMap)
			SaveCurMap ();
	}
}
