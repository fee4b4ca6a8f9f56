using UnityEngine;

/// <summary>
/// Badminton progress in PlayerPrefs: the opponent's difficulty (chosennum), wins, losses and the
/// character unlocked by the best win.
/// </summary>
public class pref2 : MonoBehaviour
{
	public static pref2 _instance;
	public int chosennum;

	void Awake()
	{
		_instance = this;
		chosennum = PlayerPrefs.GetInt("chosennum", 1);
	}

	public void enemyadd()
	{
		chosennum++;
		Save("chosennum", chosennum);
	}

	public void Result(bool win)
	{
		string key = win ? "wins" : "losses";
		Save(key, PlayerPrefs.GetInt(key, 0) + 1);
	}

	public void UnlockCharactor()
	{
		Save("unlocked", Mathf.Max(PlayerPrefs.GetInt("unlocked", 0), chosennum));
	}

	void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
