using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one popup at a time: each is a child named after its PopUpReasonEnum member.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    /// <summary>
    /// Shows the reason's popup, waits for a press on a later frame than the one it opened on,
    /// then hides it. No popup shows the amount.
    /// </summary>
    public IEnumerator ActivatePopUp(PopUpReasonEnum reason, int amount)
    {
        GameObject popUp = transform.FindChild(reason.ToString()).gameObject;
        popUp.SetActive(true);

        do
        {
            yield return null;
        }
        while (!Input.GetMouseButtonDown(0));

        popUp.SetActive(false);
    }
}
