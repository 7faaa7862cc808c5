using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds a leaderboard screen's items and buttons, fills the items from the Game Center lists,
/// and switches between the global and friends boards.
/// </summary>
public static class LeaderboardActions
{
    // The items of each leaderboard screen, top to bottom.
    private static readonly Dictionary<LeaderboardUIType, UIElementEnum[]> ItemsByUI = new Dictionary<LeaderboardUIType, UIElementEnum[]>
    {
        { LeaderboardUIType.endgame, new[] { UIElementEnum.GCSpidey, UIElementEnum.GCBat, UIElementEnum.GCCrow, UIElementEnum.GCVader, UIElementEnum.GCViking } }
    };

    public static UILeaderboardItem[] InitElements(LeaderboardUIType uiType, out UIButton gcButton, out UIButton fbConnectButton)
    {
        UIElementManager manager = Accessor.UIElementManagerScript;
        gcButton = (UIButton)manager.GetUIElement(UIElementEnum.GCButton);
        fbConnectButton = (UIButton)manager.GetUIElement(UIElementEnum.FBConnectButton);
        return ItemsByUI[uiType].Select(item => (UILeaderboardItem)manager.GetUIElement(item)).ToArray();
    }

    /// <summary>
    /// Fills the items top to bottom; items beyond the list get an empty name and score.
    /// </summary>
    public static void SetNewScores(List<KeyValuePair<string, string>> nameAndScores, UILeaderboardItem[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            KeyValuePair<string, string> entry = EntryAt(nameAndScores, i);
            items[i].SetNameAndScore(entry.Key, entry.Value);
        }
    }

    public static void DeactivateLeaderboards(UILeaderboardItem[] items, UIButton gcButton)
    {
        foreach (var item in items)
            item.DeactivateUIElement();
        gcButton.DeactivateUIElement();
    }

    /// <summary>
    /// Switches to the other board: fades the items out, fills them with its entries, fades them
    /// in and reports the new board. The board and its button take no taps meanwhile.
    /// </summary>
    public static IEnumerator ChangeLeaderboards(LeaderboardUIType uiType, UILeaderboardItem[] items, UIButton gcButton,
        LeaderboardType current, UIElement self, System.Action<LeaderboardType> onChanged)
    {
        LeaderboardType next = current == LeaderboardType.Global ? LeaderboardType.Friends : LeaderboardType.Global;
        self.isAvailable = false;
        gcButton.isAvailable = false;

        List<Task> fades = items.Select(item => new Task(item.Fade(item.FadeTime, 0f), true)).ToList();
        while (fades.Any(fade => fade.Running))
            yield return null;

        SetNewScores(GetNameAndScores(next), items);

        fades = items.Select(item => new Task(item.Fade(item.FadeTime, 1f), true)).ToList();
        while (fades.Any(fade => fade.Running))
            yield return null;

        self.isAvailable = true;
        gcButton.isAvailable = true;
        if (onChanged != null)
            onChanged(next);
    }

    // Each item switches to its entry of the board, one after another.
    public static IEnumerator SwitchNamesAndScores(LeaderboardType type, UILeaderboardItem[] items, UIButton gcButton)
    {
        List<KeyValuePair<string, string>> nameAndScores = GetNameAndScores(type);
        for (int i = 0; i < items.Length; i++)
        {
            KeyValuePair<string, string> entry = EntryAt(nameAndScores, i);
            items[i].Switch(entry.Key, entry.Value);
            yield return new WaitForSeconds(0.15f);
        }
    }

    private static List<KeyValuePair<string, string>> GetNameAndScores(LeaderboardType type)
    {
        return type == LeaderboardType.Friends ? Accessor.GameKitManager.FriendsNameAndScores
            : Accessor.GameKitManager.GlobalNameAndScores;
    }

    private static KeyValuePair<string, string> EntryAt(List<KeyValuePair<string, string>> nameAndScores, int index)
    {
        return index < nameAndScores.Count ? nameAndScores[index]
            : new KeyValuePair<string, string>(string.Empty, string.Empty);
    }
}
