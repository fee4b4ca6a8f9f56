/*
 * Each method reads or writes one PlayerPrefs key: CurrentSkin, a Skin<index> flag per bought
 * skin, Coins or FirstPay. The defaults give skin 0, no coins and a first pay.
 */
using UnityEngine;

// The saved skins, current skin and coins, kept in PlayerPrefs. Skin 0 is owned from the start.
public static class PrefData
{
    public static int GetCurrentSkin()
    {
        return PlayerPrefs.GetInt("CurrentSkin", 0);
    }

    public static void UpdateCurrentSkin(int skinIndex)
    {
        PlayerPrefs.SetInt("CurrentSkin", skinIndex);
    }

    public static bool IsLocked(string skinIndex)
    {
        // Skin "0" is never locked; any other stays locked until BoughtSkin sets its flag, e.g.
        // "3" reads Skin3.
        return skinIndex != "0" && PlayerPrefs.GetInt("Skin" + skinIndex, 0) == 0;
    }

    public static void BoughtSkin(int skinIndex)
    {
        PlayerPrefs.SetInt("Skin" + skinIndex, 1);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }

    public static void AddCoins(int delta)
    {
        PlayerPrefs.SetInt("Coins", GetCoins() + delta);
    }

    public static bool IsFirstPay()
    {
        // Any stored value but "false", or none, counts as the first pay.
        return PlayerPrefs.GetString("FirstPay", "true") != "false";
    }
}
