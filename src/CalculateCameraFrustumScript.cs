using UnityEngine;

// Marks the right and left edges of the camera's view (at mid height).
public class CalculateCameraFrustumScript : MonoBehaviour
{
	public GameObject RightBound;
	public GameObject LeftBound;

	void Awake ()
	{
		if (RightBound == null)
			RightBound = new GameObject ("RightBound");
		if (LeftBound == null)
			LeftBound = new GameObject ("LeftBound");
		RightBound.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height / 2f, 0f));
		LeftBound.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height / 2f, 0f));
	}
}
