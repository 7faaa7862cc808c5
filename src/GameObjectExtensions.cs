using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Sets every direct child active or inactive; deeper descendants keep their own state.
    /// </summary>
    public static void SetActiveImmediateChildren(this GameObject parent, bool active)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
            parent.transform.GetChild(i).gameObject.SetActive(active);
    }
}
