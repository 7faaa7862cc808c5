// Stand-in for 2D Toolkit's text mesh: keeps text, colour, scale and anchor; Commit sizes its renderer's bounds from them.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] TextAnchor _anchor = TextAnchor.MiddleCenter;

    public string text { get { return _text; } set { _text = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }

    // One unit per character wide and one unit high, times the scale; the anchor says which
    // point of the box sits at the transform (Left: the box starts there, Right: it ends there).
    public void Commit()
    {
        Vector3 size = new Vector3((text ?? "").Length * scale.x, scale.y, 0f);
        string a = anchor.ToString();
        Vector3 centre = transform.position;
        if (a.EndsWith("Left")) centre.x += size.x / 2f;
        else if (a.EndsWith("Right")) centre.x -= size.x / 2f;
        renderer.bounds = new Bounds(centre, size);
    }
}
