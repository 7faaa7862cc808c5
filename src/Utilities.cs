using System.Collections;
using UnityEngine;

// Helpers shared by the game's scripts: timed fades and eases, a bounds test, random numbers.
public static class Utilities
{
    public enum TitleCase
    {
        All,
        First
    }

    /// <summary>
    /// Calls apply once a frame with the elapsed fraction of duration (0 up to 1), ending on 1.
    /// </summary>
    public static IEnumerator Tween(float duration, System.Action<float> apply)
    {
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            apply(time / duration);
            yield return null;
        }
        apply(1f);
    }

    public static IEnumerator FadeVertexColor(tk2dSprite sprite, float duration, float fromAlpha, float toAlpha, bool disableRendererAtEnd)
    {
        return Tween(duration, f =>
        {
            SetAlpha(sprite, Mathf.Lerp(fromAlpha, toAlpha, f));
            if (f >= 1f && disableRendererAtEnd)
                sprite.renderer.enabled = false;
        });
    }

    public static IEnumerator FadeTextMeshColor(tk2dTextMesh textMesh, float duration, float fromAlpha, float toAlpha)
    {
        return Tween(duration, f => textMesh.SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, f)));
    }

    /// <summary>
    /// After delay, scales the sprite uniformly from fromScale to toScale over duration; its alpha
    /// goes from fromAlpha to toAlpha, starting fadeDelay seconds into the scaling and ending with it.
    /// </summary>
    public static IEnumerator ScaleSpriteAndFade(tk2dSprite sprite, float duration, float fromScale, float toScale,
        float fromAlpha, float toAlpha, float delay, float fadeDelay, bool disableRendererAtEnd)
    {
        return After(delay, () => Tween(duration, f =>
        {
            sprite.scale = Vector3.one * Mathf.Lerp(fromScale, toScale, f);
            float fade = f >= 1f ? 1f
                : fadeDelay >= duration ? 0f : Mathf.Clamp01((f * duration - fadeDelay) / (duration - fadeDelay));
            SetAlpha(sprite, Mathf.Lerp(fromAlpha, toAlpha, fade));
            if (f >= 1f && disableRendererAtEnd)
                sprite.renderer.enabled = false;
        }));
    }

    /// <summary>
    /// True when the target's bounds come within radius horizontally of the area's centre.
    /// </summary>
    public static bool InAreaAccordingToBounds(Bounds area, float radius, Bounds target)
    {
        return Mathf.Abs(target.center.x - area.center.x) <= radius + target.extents.x;
    }

    /// <summary>
    /// After delay, moves go from where it is to target over duration; the share of the way done
    /// is ease(easeStart, easeEnd, fraction of time), so (0, 1) goes all the way.
    /// </summary>
    public static IEnumerator EaseFuncPos(GameObject go, Vector3 target, float easeStart, float easeEnd, float delay,
        float duration, System.Func<float, float, float, float> ease)
    {
        return After(delay, () =>
        {
            Vector3 start = go.transform.position;
            return Tween(duration, f => go.transform.position = start + (target - start) * ease(easeStart, easeEnd, f));
        });
    }

    public static float EaseOutCubic(float start, float end, float value)
    {
        value--;
        return (end - start) * (value * value * value + 1f) + start;
    }

    // Either bound may be the larger.
    public static float NextFloat(float a, float b)
    {
        return Random.Range(Mathf.Min(a, b), Mathf.Max(a, b));
    }

    public static int NextInt(int min, int maxExclusive)
    {
        return Random.Range(min, maxExclusive);
    }

    // Waits delay seconds, then runs the routine that make returns at that moment.
    private static IEnumerator After(float delay, System.Func<IEnumerator> make)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);

        IEnumerator routine = make();
        while (routine.MoveNext())
            yield return routine.Current;
    }

    public static void SetAlpha(tk2dSprite sprite, float alpha)
    {
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }
}
