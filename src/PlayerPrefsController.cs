/*
 * Holds the player's background music, sound effect and review settings and saves them to
 * PlayerPrefs under three fixed keys. The first read of Instance creates the single object and
 * loads all three values, writing a default for any key not yet stored. The Change methods update
 * a value, save it at once and, for the two audio settings, ask the matching audio controller to
 * re-check its state.
 */
using UnityEngine;

public class PlayerPrefsController
{

	private const string Game_BGMusicState = "13750_Game_BGMusicState";
	private const string Game_SoundEffectState = "13750_Game_SoundEffectState";
	private const string Game_ReviewState = "13750_Game_ReviewState";
	
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	public ReviewState reviewState;
	
	private static PlayerPrefsController instance;
	public static PlayerPrefsController Instance {
		get {
			// Created on first use, and GetAllPrefs runs only then, so every later caller sees
			// loaded fields.
			if(instance == null)
			{
				instance = new PlayerPrefsController();
				instance.GetAllPrefs();
			}
			return instance;
		}
	}
	
	void GetAllPrefs()
	{
		// A missing key gets its default stored at once, so the next load takes the read branch.
		if(PlayerPrefs.HasKey(Game_BGMusicState))
		{
			bgMusicState = (AudioState) PlayerPrefs.GetInt(Game_BGMusicState);
		}
		else
		{
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState,(int) bgMusicState);
		}
		
		if(PlayerPrefs.HasKey(Game_SoundEffectState))
		{
			soundEffectState = (AudioState) PlayerPrefs.GetInt(Game_SoundEffectState);
		}
		else
		{
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState,(int) soundEffectState);
		}
		
		if(PlayerPrefs.HasKey(Game_ReviewState))
		{
			reviewState = (ReviewState) PlayerPrefs.GetInt(Game_ReviewState);
		}
		else
		{
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState,(int) reviewState);
		}
		
	}
	
	public void ChangeBgMusicState()
	{
		if(bgMusicState == AudioState.turnOn)
		{
			bgMusicState = AudioState.turnOff;
		}else
		{
			bgMusicState = AudioState.turnOn;
		}
		// Toggling twice returns to the start, and the new value is saved before the music
		// controller re-checks.
		PlayerPrefs.SetInt(Game_BGMusicState,(int) bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState();
	}
	
	public void ChangeSoundEffectState()
	{
		if(soundEffectState == AudioState.turnOn)
		{
			soundEffectState = AudioState.turnOff;
		}else
		{
			soundEffectState = AudioState.turnOn;
		}
		Debug.Log(soundEffectState);
		PlayerPrefs.SetInt(Game_SoundEffectState,(int) soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState();
	}
	
	public void ChangeReviewState()
	{
		// One-way: Off becomes On and is saved, and once the state is On, further calls do
		// nothing.
		if(reviewState == ReviewState.Off)
		{
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState,(int) reviewState);
		}
	}
	
}
