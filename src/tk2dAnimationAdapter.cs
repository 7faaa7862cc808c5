/*
 * Copies its public color and scale onto a tk2d sprite and/or text mesh on the same object every
 * frame, in edit mode too, so changing these two fields drives those components. Start first seeds
 * the fields from the components, so their appearance does not jump when copying begins.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {

    private tk2dBaseSprite sprite;
    private tk2dTextMesh textMesh;

    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

	// Use this for initialization
	void Start () {
        sprite = GetComponent<tk2dBaseSprite>();
        textMesh = GetComponent<tk2dTextMesh>();

        if (sprite != null)
        {
            // When both components exist, the text mesh color and scale are read last and win.
            color = sprite.color;
            scale = sprite.scale;
        }

        if (textMesh != null)
        {
            color = textMesh.color;
            scale = textMesh.scale;
        }
	}
	
	// Update is called once per frame
	void Update () {

            DoUpdate();
	
	}

    void DoUpdate()
    {

        if (sprite != null)
        {
            // Color and scale are written only when one of them differs.
            if (sprite.color != color || sprite.scale != scale)
            {
                sprite.color = color;
                sprite.scale = scale;
            }
        }

        if (textMesh != null)
        {
            if (textMesh.color != color || textMesh.scale != scale)
            {
                if (textMesh.color != color)
                {
                    textMesh.color = color;
                }

                if (textMesh.scale != scale)
                {
                    textMesh.scale = scale;
                }

                // Text mesh changes show only after Commit, which runs only when something
                // changed.
                textMesh.Commit();
            }
        }
    }
}
