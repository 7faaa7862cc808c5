using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base of every registered UI element: knows its text meshes, sprites and touch glow, shows and
/// hides itself, and fades, moves, scales and rotates between its original and away places.
/// </summary>
public class UIElement : MonoBehaviour
{
    public List<tk2dTextMesh> TextMeshes;
    public List<tk2dSprite> Sprites;
    public Color initColor;
    public TouchGlowScalerScript glowScript;
    public bool isAvailable;
    public DirectionEnum spriteNextToText;

    // Inspector: the away place is originalPos + awayOffset (local position).
    public Vector3 awayOffset;
    public Vector3 originalPos;

    public virtual void InitElement()
    {
        originalPos = transform.localPosition;
        TextMeshes = gameObject.GetComponentsInChildren<tk2dTextMesh>(true).ToList();
        Sprites = gameObject.GetComponentsInChildren<tk2dSprite>(true).ToList();

        if (TextMeshes.Count > 0)
            initColor = TextMeshes[0].color;
        else if (Sprites.Count > 0)
            initColor = Sprites[0].color;

        glowScript = GetComponentInChildren<TouchGlowScalerScript>();
    }

    public virtual void ActivateUIElement()
    {
        gameObject.SetActive(true);
        isAvailable = true;
    }

    public void DeactivateUIElement()
    {
        gameObject.SetActive(false);
        isAvailable = false;
    }

    public void SetAlpha(float alpha)
    {
        foreach (var tm in TextMeshes)
            tm.SetAlpha(alpha);

        foreach (var sprite in Sprites)
            Utilities.SetAlpha(sprite, alpha);
    }

    public virtual void SetColors(Color color)
    {
        foreach (var sprite in Sprites)
            sprite.color = color;
    }

    #region Animations
    // Each animation runs as its own Task, handed to the callback and awaited here, so stopping
    // that Task cuts the animation short and ends this routine too.

    /// <summary>
    /// Fades every text and sprite from the current alpha to end; a negative duration means the
    /// manager's FadeTime.
    /// </summary>
    public IEnumerator Fade(float duration, float end, System.Action<Task> callback = null)
    {
        return RunAsTask(() =>
        {
            float start = TextMeshes.Count > 0 ? TextMeshes[0].color.a
                : Sprites.Count > 0 ? Sprites[0].color.a : initColor.a;
            float time = duration < 0f ? Accessor.UIElementManagerScript.FadeTime : duration;
            return Utilities.Tween(time, f => SetAlpha(Mathf.Lerp(start, end, f)));
        }, callback);
    }

    public IEnumerator Move(ButtonMovePos pos, System.Action<Task> callback = null)
    {
        return RunAsTask(() =>
        {
            Vector3 start = transform.localPosition;
            Vector3 end = GetPosition(pos);
            return Utilities.Tween(Accessor.UIElementManagerScript.ElementMoveTime,
                f => transform.localPosition = Vector3.Lerp(start, end, f));
        }, callback);
    }

    public IEnumerator Scale(Vector3 start, Vector3 end, System.Action<Task> callback = null)
    {
        return RunAsTask(() => Utilities.Tween(Accessor.UIElementManagerScript.ScaleTime,
            f => transform.localScale = Vector3.Lerp(start, end, f)), callback);
    }

    /// <summary>
    /// Turns the element by amount degrees about z; clockwise (seen on screen) is negative z.
    /// </summary>
    public IEnumerator Rotate(float amount, bool isClockWise, System.Action<Task> callback = null)
    {
        return RunAsTask(() =>
        {
            float start = transform.localEulerAngles.z;
            float end = start + (isClockWise ? -amount : amount);
            return Utilities.Tween(Accessor.UIElementManagerScript.RotateTime, f =>
            {
                Vector3 angles = transform.localEulerAngles;
                angles.z = Mathf.Lerp(start, end, f);
                transform.localEulerAngles = angles;
            });
        }, callback);
    }

    // The work is made only when this routine first runs, so it starts from the state at that time.
    private IEnumerator RunAsTask(System.Func<IEnumerator> work, System.Action<Task> callback)
    {
        Task inner = new Task(work(), true);
        if (callback != null)
            callback(inner);

        while (inner.Running)
            yield return null;
    }
    #endregion

    public void SetToSpecificPos(ButtonMovePos pos)
    {
        transform.localPosition = GetPosition(pos);
    }

    /// <summary>
    /// Puts the element at its away place, from where Move(ButtonMovePos.OriginalPos) brings it in.
    /// </summary>
    public void PlaceElement()
    {
        SetToSpecificPos(ButtonMovePos.AwayPos);
    }

    private Vector3 GetPosition(ButtonMovePos pos)
    {
        return pos == ButtonMovePos.OriginalPos ? originalPos : originalPos + awayOffset;
    }
}
