using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the buttons by size: the generic ones (every registered button) and those of the current
/// screen. Drives the current buttons' touch glow: a press over an available button grows its
/// glow, and every frame lets each glow shrink back.
/// </summary>
public class UIButtonManager : MonoBehaviour
{
    // The screen height the buttons were laid out for.
    public float referenceHeight = 960f;

    public Dictionary<UIElementEnum, UIElement> GenericSmallButtons = new Dictionary<UIElementEnum, UIElement>();
    public Dictionary<UIElementEnum, UIElement> GenericBigButtons = new Dictionary<UIElementEnum, UIElement>();
    public Dictionary<UIElementEnum, UIElement> CurSmallButtons = new Dictionary<UIElementEnum, UIElement>();
    public Dictionary<UIElementEnum, UIElement> CurBigButtons = new Dictionary<UIElementEnum, UIElement>();

    void Update()
    {
        List<UIElement> glowing = CurSmallButtons.Values.Concat(CurBigButtons.Values)
            .Where(button => button.glowScript != null && button.glowScript.enabled).ToList();

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            foreach (var button in glowing)
            {
                if (button.isAvailable && IsUnderPoint(button, point))
                    button.glowScript.SetScaler();
            }
        }

        foreach (var button in glowing)
            button.glowScript.UpdateFrame();
    }

    public void AddSmallButtonToCurDict(KeyValuePair<UIElementEnum, UIElement> button)
    {
        CurSmallButtons[button.Key] = button.Value;
    }

    public void AddSmallButtonToGenericDict(KeyValuePair<UIElementEnum, UIElement> button)
    {
        GenericSmallButtons[button.Key] = button.Value;
    }

    public void AddBigButtonToCurDict(KeyValuePair<UIElementEnum, UIElement> button)
    {
        CurBigButtons[button.Key] = button.Value;
    }

    public void AddBigButtonToGenericDict(KeyValuePair<UIElementEnum, UIElement> button)
    {
        GenericBigButtons[button.Key] = button.Value;
    }

    public void ClearCurButtons()
    {
        CurSmallButtons.Clear();
        CurBigButtons.Clear();
    }

    public void ScaleButtonsToDevice()
    {
        float factor = Screen.height / referenceHeight;
        foreach (var button in GenericSmallButtons.Values.Concat(GenericBigButtons.Values))
            button.transform.localScale = button.transform.localScale * factor;
    }

    // A 2D test (z ignored) against the button's own renderer, or its first sprite's.
    private static bool IsUnderPoint(UIElement button, Vector3 point)
    {
        Renderer shape = button.renderer;
        if (shape == null && button.Sprites.Count > 0)
            shape = button.Sprites[0].renderer;
        if (shape == null)
            return false;

        Bounds bounds = shape.bounds;
        return point.x >= bounds.min.x && point.x <= bounds.max.x
            && point.y >= bounds.min.y && point.y <= bounds.max.y;
    }
}
