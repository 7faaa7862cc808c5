using UnityEngine;

public class IntroVideoScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Moves on at once to build index 1, so this scene is only ever passed through.
        Application.LoadLevel(1);
    }
}
