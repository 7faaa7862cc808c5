// Stand-in for 2D Toolkit's sprite base: colour, scale and sprite id kept as plain values; drawn by its MeshRenderer.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] int _spriteId;

    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
}
