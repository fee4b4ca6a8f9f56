/*
 * Keeps one persistent, looping music player across scene loads and places it at the main camera.
 * Its volume follows the saved background-music setting. The first instance to wake takes the
 * static slot and survives scene loads, and any later copy destroys itself. Setup reuses or adds
 * an AudioSource, but it only configures a source it had to add. Play only plays music in the
 * scene named "start" and disables the source in every other scene.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
	private static BackgroundMusicController instance;
	private AudioSource audioSrc;
	private float volume;

	public static BackgroundMusicController Instance
	{
		get
		{
            // The getter only looks up or creates an instance in the "start" scene. In any other
            // scene it returns whatever is stored, which is null if no instance has woken yet.
            if(Application.loadedLevelName == "start")
            {
			    if (instance == null) 
                {
				    instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
				
				    if (instance == null)
                    {
					    instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
				    }
		    	}
            }
			return instance;
		}
	}

	void Awake()
	{

        Debug.Log("awake+++++++BackgroundMusicController");
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
            // Returning here skips Setup, so a duplicate never touches audio before it is
            // destroyed.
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
		
		// An AudioSource already on the object is used as found. Looping, playOnAwake and the
		// first volume check are applied only to a newly added source.
		if (audioSrc == null)
        {
			audioSrc = this.gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;
            audioSrc.loop = true;
            CheckBGMusicState();
		}
	}
	
	public void Play (AudioClip clip)
	{
        if (Application.loadedLevelName == "start")
        {
            if (!audioSrc.enabled)
            {
                audioSrc.enabled = true;
            }
            // GetComponent<AudioSource>() returns the same first source that Setup looked up, so
            // this checks audioSrc.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                ChangePositionAndLoud();
                audioSrc.clip = clip;
                audioSrc.Play();
            }
            else
            {
                ChangePositionAndLoud();
                // A clip that is already playing keeps running. Only a different clip stops the
                // source and restarts it, so coming back to the start scene with the same clip
                // does not restart the track.
                if (GetComponent<AudioSource>().clip != clip)
                {
                    audioSrc.Stop();
                    audioSrc.clip = clip;
                    audioSrc.Play();
                }
            }          
        }
        else
        {
            audioSrc.enabled = false;
        }
	}

    public void ChangePositionAndLoud()
    {
        GameObject CameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        this.gameObject.transform.position = CameraTemp.transform.position;
        // Both branches set 0.4. When music is off the volume is left as it is. The cached volume
        // lets CheckBGMusicState restore this level later.
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            if (Application.loadedLevelName == "start")
            {
                audioSrc.volume = 0.4f;
            }
            else
            {
                audioSrc.volume = 0.4f;
            }
            volume = audioSrc.volume;
        }
    }
    public void ChangePosition()
    {
        GameObject CameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        this.gameObject.transform.position = CameraTemp.transform.position;
    }

    public void CheckBGMusicState()
    {       
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            // volume stays 0 until ChangePositionAndLoud has run, so the first call gives 0.3 and
            // later calls restore the cached 0.4.
            if (volume == 0)
            {
                audioSrc.volume = 0.3f;
            }
            else
            {
                audioSrc.volume = volume;
            }

        }
        else
        {
            audioSrc.volume = 0;
        }
    }
    
}
