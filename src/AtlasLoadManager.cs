using UnityEngine;

// Holds the sprite atlas of the bonus bubbles ("power_<bonus>" sprites).
public class AtlasLoadManager : MonoBehaviour
{
	public tk2dSpriteCollectionData DenemeData;
}
