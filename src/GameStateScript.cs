using UnityEngine;

// What the game is in; the menus and round flow that set it are not part of the game code here.
public class GameStateScript : MonoBehaviour
{
	public GameStateEnum CurGameState { get; set; }
}
