/*
 * Persistent player for sound effects, using the same single-instance pattern as the music
 * controller, but its getter works in any scene. The first instance keeps itself across loads and
 * loads the "button_click" clip from Resources, while duplicates destroy themselves. Each play
 * first moves the object to the main camera's position and then uses PlayOneShot, so overlapping
 * effects do not cut each other off.
 */
using UnityEngine;
public class EffectMusicController : MonoBehaviour
{
	private static EffectMusicController instance;
	private GameObject cameraTemp;
	private AudioSource audioSrc;
    private AudioClip buttonAudioClip;
	
	public static EffectMusicController Instance
	{
		get
		{
			if (instance == null) 
			{
				instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
				
				if (instance == null) 
				{
					instance = new GameObject ("AudioController").AddComponent<EffectMusicController>();
				}
			}
			return instance;
		}
	}
	
	void Awake()
	{
        cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
            // An instance created by the getter also runs Awake during AddComponent, so it loads
            // the click clip as well.
            buttonAudioClip = (AudioClip)Resources.Load("button_click");
		}
		else if (instance != this)
		{
			Destroy (this.gameObject);
			return;
		}
		Setup ();
	}
	
	void Setup()
	{
		if (audioSrc == null) 
		{
			audioSrc = this.gameObject.GetComponent<AudioSource>();
		}
		
		if (audioSrc == null) 
		{
			audioSrc = this.gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;

            CheckSoundEffectState();
		}
	}

    public void Play(AudioClip clip)
    {
        // Without a Camera component on this object, the main camera is looked up again on every
        // play. A reference cached in an earlier scene is destroyed once that scene unloads.
        if (this.GetComponent<Camera>() == null)
        {
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");


        }
        this.gameObject.transform.position = cameraTemp.transform.position;
        audioSrc.PlayOneShot(clip);
    }

	public void Stop ()
	{
		audioSrc.Stop();
	}

    public void PlayButtonAudio()
    {
        if (this.GetComponent<Camera>() == null)
        {
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");


        }
        this.gameObject.transform.position = cameraTemp.transform.position;
        audioSrc.PlayOneShot(buttonAudioClip);
    }
    
    public void CheckSoundEffectState()
    {
        // Effects play at 0.5 when turned on and are silent when off. Setup calls this only for a
        // newly added source.
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            audioSrc.volume = 0.5f;
        }
        else
        {
            audioSrc.volume = 0;
        }
    }
}
