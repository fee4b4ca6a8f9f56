/*
 * Owns the static SoundOn flag, which the other audio scripts read through getSound, and the
 * background music AudioSource on this object. A click toggles the music and both sound button
 * sprites, except in BeiginButton.condition 4, where it resumes the game from pause instead.
 * Update stops the music on every frame in condition 4. In condition 5 it restarts the music when
 * sound is on and nothing is playing.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    public static MusicControl _instance;
    /// <summary>
    /// Static, so one value is shared by every instance and by getSound; Start sets it back to
    /// true.
    /// </summary>
    public static bool SoundOn;
    /// <summary>
    /// Read from this object's own sprite in Start rather than set in the Inspector.
    /// </summary>
    tk2dSprite SoundButton;
    public tk2dSprite SoundButton2;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void OnMouseDown()
    {

        if (BeiginButton._instance.condition != 4)
        {
            if (SoundOn == true)
            {
                GetComponent<AudioSource>().Stop();
                SoundOn = false;
                SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOn");
                SoundButton2.spriteId = SoundButton.GetSpriteIdByName("SoundOn");
            }
            else if (SoundOn == false)
            {
                GetComponent<AudioSource>().Play();
                SoundOn = true;
                SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOff");
                SoundButton2.spriteId = SoundButton.GetSpriteIdByName("SoundOff");
            }
        }
        else
        {
            // In condition 4 the click resumes the game through PauseControl and leaves the sound
            // as it is.
            PauseControl._instance.NoPause();
        }
    }
    public bool getSound
    {
        set
        {
            SoundOn = value;
        }
        get
        {
            return SoundOn;
        }
    }
    public void MusicPlay()
    {
        if (SoundOn == true)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    // Use this for initialization
    void Start()
    {
        SoundOn = true;
        GetComponent<AudioSource>().Play();
        SoundButton = GetComponent<tk2dSprite>();
        SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOff");
    }

    // Update is called once per frame
    void Update()
    {
        // Checked on every frame, so music started by MusicPlay stays stopped for as long as
        // condition is 4.
        if (BeiginButton._instance.condition == 4)
        {
            GetComponent<AudioSource>().Stop();
        }

        // In state 5 the music is started again whenever it is not playing.
        if (BeiginButton._instance.condition == 5 && SoundOn && !GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }

    }
}
