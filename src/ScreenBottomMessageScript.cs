using System.Collections;
using UnityEngine;

/// <summary>
/// A short message at the bottom of the screen, shown in messageText (set in the scene).
/// </summary>
public class ScreenBottomMessageScript : MonoBehaviour
{
    public tk2dTextMesh messageText;

    // A new message replaces one still showing and gets its own full time.
    public void ShowScreenMessage(string message, float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(ShowFor(message, seconds));
    }

    private IEnumerator ShowFor(string message, float seconds)
    {
        messageText.SetAndCommitText(message);
        messageText.renderer.enabled = true;
        yield return new WaitForSeconds(seconds);
        messageText.renderer.enabled = false;
    }
}
