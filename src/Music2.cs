/*
 * Toggles the sound flag held by MusicControl and plays or stops this object's AudioSource to
 * match. It also swaps the sprite on one or two sound buttons. PlayMusic brings the audio and the
 * first button in line with the current flag without changing it.
 */
using UnityEngine;

public class Music2 : MonoBehaviour {
    public static Music2 _instance;
    public tk2dSprite SoundButton;
    public tk2dSprite SoundButton2;
    
    void Awake()
    {
        _instance = this;
    }

	void OnMouseDown()
    {
        if (MusicControl._instance.getSound)
        {
            GetComponent<AudioSource>().Stop();
            MusicControl._instance.getSound = false;

            // While sound is off the button shows the sprite named SoundOn, and while sound is on
            // it shows SoundOff.
            SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOn");
            // The second button is left unchanged while BeiginButton.condition is 4.
            if (BeiginButton._instance.condition != 4)
                SoundButton2.spriteId = SoundButton.GetSpriteIdByName("SoundOn");


        }
        else if (MusicControl._instance.getSound == false)
        {
            GetComponent<AudioSource>().Play();

            MusicControl._instance.getSound = true;

            SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOff");

            if (BeiginButton._instance.condition != 4)
                SoundButton2.spriteId = SoundButton.GetSpriteIdByName("SoundOff");

        }
    }
    public void PlayMusic()
    {
        if (MusicControl._instance.getSound)
        {
            GetComponent<AudioSource>().Play();

            SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOff");
        }
        else
        {
            GetComponent<AudioSource>().Stop();

            SoundButton.spriteId = SoundButton.GetSpriteIdByName("SoundOn");
        }
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

    }
}
