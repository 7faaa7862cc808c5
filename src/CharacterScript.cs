using UnityEngine;

public class CharacterScript : MonoBehaviour
{
	// The enemy the character is inside, if any.
	public Enemy _curParentEnemy;

	public bool IsInEnemy {
		get { return _curParentEnemy != null && _curParentEnemy.gameObject.activeSelf; }
	}
}
