using UnityEngine;

// The BF game's shared state; the unlock and revive counts start from what UISceneMgr.SetUnlock/SetReviveTimes saved.
public static class GlobalData
{
	public static int unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
	public static int reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
	public static GameModel gameMode;
	public static int curLevel;
}
