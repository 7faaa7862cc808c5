/*
 * Extends UIElement for elements built from text meshes, with an optional sprite beside the first
 * one. At init it records the x offset between the sprite and the text's right edge, left edge or
 * pivot, depending on spriteNextToText. After the text changes, SetDistanceBetweenTextAndSprite
 * moves the text so that offset holds again, and SetSpritePosAccordingToText moves the sprite
 * instead. Only TextMeshes[0] and Sprites[0] take part in this alignment.
 */
using UnityEngine;

public class UIElementTextMesh : UIElement
{
    /// <summary>
    /// Measured once in InitElement and kept; only its x component is used later.
    /// </summary>
    private Vector3 _distanceBetweenTextAndSprite;

    public override void InitElement()
    {
        base.InitElement();
        InitDistanceBetweenTextAndSprite();
    }

    #region Init
    private void InitDistanceBetweenTextAndSprite()
    {
        if (Sprites.Count > 0)
        {
            // Committing first makes the renderer bounds match the current text before they are
            // measured.
            TextMeshes[0].Commit();

            // Left measures from the text's right edge (bounds.max), Right from its left edge
            // (bounds.min), and any other value from the pivot.
            if (spriteNextToText == DirectionEnum.Left)
                _distanceBetweenTextAndSprite = TextMeshes[0].renderer.bounds.max
                    - Sprites[0].transform.position;

            else if (spriteNextToText == DirectionEnum.Right)
                _distanceBetweenTextAndSprite = TextMeshes[0].renderer.bounds.min
                    - Sprites[0].transform.position;

            else
                _distanceBetweenTextAndSprite = TextMeshes[0].transform.position
                    - Sprites[0].transform.position;
        }
    }
    #endregion

    #region Element Methods

    public void SetTexts(string text, bool shouldSetDistance = true)
    {
        foreach (var tm in TextMeshes)
        {
            tm.text = text;
            tm.Commit();

            // The realignment runs once for each text mesh, but it only ever moves TextMeshes[0].
            if (Sprites.Count > 0 && shouldSetDistance)
                SetDistanceBetweenTextAndSprite();
        }
    }

    public void SetText(string text, int tmIndex, bool shouldSetDistance = true)
    {
        // tmIndex must be within TextMeshes; whichever index changes, the realignment uses
        // TextMeshes[0].
        TextMeshes[tmIndex].text = text;
        TextMeshes[tmIndex].Commit();

        if (Sprites.Count > 0 && shouldSetDistance)
            SetDistanceBetweenTextAndSprite();
    }

    public override void SetColors(Color color)
    {
        // After the base call, every text mesh gets the same color and is committed so it shows.
        base.SetColors(color);

        foreach (var tm in TextMeshes)
        {
            tm.color = color;
            tm.Commit();
        }
    }

    public Color GetColor()
    {
        // Only the first text mesh is read, so at least one must exist.
        return TextMeshes[0].color;
    }

    public void EnableAllRenderers()
    {
        foreach (var tm in TextMeshes)
        {
            tm.renderer.enabled = true;
        }

        foreach (var sprite in Sprites)
        {
            sprite.renderer.enabled = true;
        }
    }

    public void DisableAllRenderers()
    {
        foreach (var tm in TextMeshes)
        {
            tm.renderer.enabled = false;
        }

        foreach (var sprite in Sprites)
        {
            sprite.renderer.enabled = false;
        }
    }

    public bool IsRendererEnabled()
    {
        // The first text mesh's renderer stands for the whole element.
        return TextMeshes[0].renderer.enabled;
    }

    public void SetDistanceBetweenTextAndSprite()
    {
        Vector3 pos;

        if (spriteNextToText == DirectionEnum.Left)
            pos = TextMeshes[0].renderer.bounds.max;

        else if (spriteNextToText == DirectionEnum.Right)
            pos = TextMeshes[0].renderer.bounds.min;

        else
            pos = TextMeshes[0].renderer.transform.position;

        // Only x is moved: the measured point (edge or pivot) goes to the sprite's x plus the
        // offset, and the pivot moves with it; for example, a sprite at x 2 with an offset of 0.5
        // puts that point at x 2.5.
        pos.y = TextMeshes[0].transform.position.y;
        pos.z = TextMeshes[0].transform.position.z;
        pos.x = TextMeshes[0].transform.position.x + Sprites[0].transform.position.x + _distanceBetweenTextAndSprite.x - pos.x;

        TextMeshes[0].renderer.transform.position = pos;
    }

    public void SetSpritePosAccordingToText()
    {
        Vector3 pos;

        if (spriteNextToText == DirectionEnum.Left)
            pos = TextMeshes[0].renderer.bounds.max;

        else if (spriteNextToText == DirectionEnum.Right)
            pos = TextMeshes[0].renderer.bounds.min;

        else
            pos = TextMeshes[0].renderer.transform.position;

        // This is the inverse of SetDistanceBetweenTextAndSprite: the sprite follows the text, and
        // y and z stay as they were.
        pos.x = pos.x - _distanceBetweenTextAndSprite.x;
        pos.y = Sprites[0].transform.position.y;
        pos.z = Sprites[0].transform.position.z;

        Sprites[0].transform.position = pos;
    }
    #endregion

}
