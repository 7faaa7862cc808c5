// Stand-in for 2D Toolkit's text mesh: keeps text, colour, scale and anchor; Commit sizes its renderer's bounds from them.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [field: SerializeField] public string text { get; set; } = "";
    [field: SerializeField] public Color color { get; set; } = Color.white;
    [field: SerializeField] public Vector3 scale { get; set; } = Vector3.one;
    [field: SerializeField] public TextAnchor anchor { get; set; } = TextAnchor.MiddleCenter;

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
