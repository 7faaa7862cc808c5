using UnityEngine;

/// <summary>
/// Sits on the UI root and holds its two helpers; both are set in the scene.
/// </summary>
public class UIManager : MonoBehaviour
{
    public PopUpManager popUpManager;
    public GameUIScript gameUIScript;
}
