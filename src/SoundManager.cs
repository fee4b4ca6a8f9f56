/*
 * Holds an effects source and a background source whose volumes follow one on/off flag saved under
 * "AudioState". Awake reads the flag, treating a missing value as "open", and applies it. Switch
 * flips the flag, saves it and applies it. Effects get 1 or 0, the background gets 0.4 or 0, and
 * the audio image shows only while sound is on.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;       
    public AudioSource source;
    public AudioSource bgSource;

    public Image AudioImg;


    public AudioClip hitSound;                 
    public AudioClip rewardSound;
    
    /// <summary>
    /// Static, so all instances share one flag, though each Awake reads it again from PlayerPrefs.
    /// </summary>
    static bool isOpen;

    private void Awake()
    {
        Instance = this;

        isOpen = PlayerPrefs.GetString("AudioState", "open").Equals("open");

        Debug.Log(isOpen);

        source.volume = isOpen ? 1 : 0;
        bgSource.volume = isOpen ? 0.4f : 0;
        AudioImg.gameObject.SetActive(isOpen);
    }

    public void Switch()
    {
        if (isOpen)
        {
            PlayerPrefs.SetString("AudioState", "close");
            isOpen = false;
        }
        else
        {
            PlayerPrefs.SetString("AudioState", "open");
            isOpen = true;
        }
        AudioImg.gameObject.SetActive(isOpen);
        source.volume = isOpen ? 1 : 0;
        bgSource.volume = isOpen ? 0.4f : 0;
    }
}
