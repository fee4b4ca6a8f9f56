/*
 * Static wrapper over PlayerPrefs that prefixes every key with an app id. Init must be called
 * first, and each method then reads or writes sswAppid + "_" + key. Before Init, the setters,
 * deletes and Save do nothing after logging an error. The getters return 0 or an empty string and
 * ignore any default given.
 */
using UnityEngine;

public class SSWPrefs : MonoBehaviour
{

    /// <summary>
    /// Not used for storage with this default, because checkInit blocks every call until Init has
    /// replaced it.
    /// </summary>
    public static string sswAppid = "10000";

    static bool hasInited = false;

    public static void Init(string sswAppid)
    {
        SSWPrefs.sswAppid = sswAppid;
        hasInited = true;
    }

    static bool checkInit() {
        if (!hasInited) {
            Debug.LogError("请先初始化随身玩id,在使用SSWPrefs之前先调用SSWPrefs.Init(\"sswappid\")");
            return false;
        }

        return true;
    }

    public static void SetInt(string key, int value) {
        if (!checkInit ()) {
            return;
        }
        // For example, after Init("abc"), SetInt("best", 5) stores 5 under "abc_best"; changing
        // the id later makes earlier keys unreachable through these methods.
        PlayerPrefs.SetInt(sswAppid + "_" + key, value);
    }

    public static void SetFloat(string key, float value) {
        if (!checkInit ()) {
            return;
        }
        PlayerPrefs.SetFloat(sswAppid + "_" + key, value);
    }

    public static void SetString(string key, string value) {
        if (!checkInit ()) {
            return;
        }
        PlayerPrefs.SetString(sswAppid + "_" + key, value);
    }

    public static int GetInt(string key, int defaultValue) {
        if (!checkInit ()) {
            return 0;
        }
        return PlayerPrefs.GetInt(sswAppid + "_" + key, defaultValue);
    }

    public static int GetInt(string key) {
        if (!checkInit ()) {
            return 0;
        }
        // Without a default, PlayerPrefs returns 0 for a missing key.
        return PlayerPrefs.GetInt(sswAppid + "_" + key);
    }

    public static float GetFloat(string key, float defaultValue) {
        if (!checkInit ()) {
            return 0;
        }
        return PlayerPrefs.GetFloat(sswAppid + "_" + key, defaultValue);
    }

    public static float GetFloat(string key) {
        if (!checkInit ()) {
            return 0;
        }
        return PlayerPrefs.GetFloat(sswAppid + "_" + key);
    }

    public static string GetString(string key, string defaultValue) {
        if (!checkInit ()) {
            return string.Empty;
        }
        return PlayerPrefs.GetString(sswAppid + "_" + key, defaultValue);
    }

    public static string getString(string key) {
        if (!checkInit ()) {
            return string.Empty;
        }
        return PlayerPrefs.GetString(sswAppid + "_" + key);
    }

    public static void DeleteKey(string key) {
        if (!checkInit ()) {
            return;
        }
        PlayerPrefs.DeleteKey(sswAppid + "_" + key);
    }

    public static void DeleteAll() {
        if (!checkInit ()) {
            return;
        }
        // Clears every PlayerPrefs entry, including those without this app id's prefix.
        PlayerPrefs.DeleteAll();
    }

    public static void Save() {
        if (!checkInit ()) {
            return;
        }
        PlayerPrefs.Save();
    }
}
