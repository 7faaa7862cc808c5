using UnityEngine;

public class CharacterGenericScript : MonoBehaviour
{
	public GameObject boundsCenterObject;
	public LineRenderer LumAuraRenderer;

	public Bounds lumBounds {
		get { return renderer.bounds; }
	}

	// Where an explosion's particles go: the host enemy's centre, or the character's own.
	public Vector3 RelocateExplodeParticles (Enemy host)
	{
		return host != null ? host.RelocateExplodeParticles () : boundsCenterObject.transform.position;
	}
}
