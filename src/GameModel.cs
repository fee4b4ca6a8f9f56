// The BF game's modes.
public enum GameModel
{
	LEVEL,
	ENDLESS
}
