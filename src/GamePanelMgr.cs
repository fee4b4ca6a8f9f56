// The BF game's revive count (the scripts of the BF game scene are not in this project).
public static class GamePanelMgr
{
	public static int ReviveCount;
}
