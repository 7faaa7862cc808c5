// The state before a round (menus, tutorial) and the round itself.
public enum GameStateEnum
{
	GameBefore,
	GameDuring
}
