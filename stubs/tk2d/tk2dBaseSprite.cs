// Stand-in for 2D Toolkit's sprite base: colour, scale and sprite id kept as plain values; drawn by its MeshRenderer.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [field: SerializeField] public Color color { get; set; } = Color.white;
    [field: SerializeField] public Vector3 scale { get; set; } = Vector3.one;
    [field: SerializeField] public int spriteId { get; set; }
}
