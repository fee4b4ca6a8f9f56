using UnityEngine;

// Plays the BF menu's button sound.
public class GameSoundMgr : MonoBehaviour
{
	public static GameSoundMgr Instance;
	public AudioClip btnSound;

	void Awake()
	{
		Instance = this;
	}

	public void PlayBtnSound()
	{
		GetComponent<AudioSource>().PlayOneShot(btnSound);
	}
}
