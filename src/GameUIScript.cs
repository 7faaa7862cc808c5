using System.Linq;
using UnityEngine;

/// <summary>
/// The game screen's texts (each set in the scene): multiplier level, best score, the number of
/// store items the player can afford, and the star count.
/// </summary>
public class GameUIScript : MonoBehaviour
{
    public tk2dTextMesh levelText;
    public tk2dTextMesh bestText;
    public tk2dTextMesh shopNotificationText;
    public tk2dTextMesh starText;
    public ScreenBottomMessageScript screenBottomMessageScript;

    public void CheckLevelText()
    {
        levelText.SetAndCommitText(Accessor.UserScript.multiplier.ToString());
    }

    public void CheckBestText()
    {
        bestText.SetAndCommitText(Mathf.Max(Accessor.UserScript.highScore, Accessor.PlayerScript.GetScore()).ToString());
    }

    // Counts the store items whose (numeric) price the saved sparks plus this round's cover.
    public void CalculateShopNotificationAmount()
    {
        int sparks = Accessor.UserScript.totalSparkCount + Accessor.PlayerScript.sparkAmount;
        int amount = Accessor.StoreScript.itemInfoList.Count(item =>
        {
            int price;
            return int.TryParse(item.Price, out price) && price <= sparks;
        });
        shopNotificationText.SetAndCommitText(amount.ToString());
    }

    public void UpdateStarText(int starCount)
    {
        starText.SetAndCommitText(SIPrefixedString.ToSIPrefixedString(starCount));
    }
}
