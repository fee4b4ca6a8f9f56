/*
 * Drives the start-scene camera. Awake forces the tk2d camera's first resolution override to fit
 * width. Start plays the background music and shows a bottom banner after two seconds, and
 * OnEnable sets the music icon and shows the banner again. Escape closes the game view when
 * begin._instance.isGame is set and quits the application otherwise. SoundSwitch toggles the music
 * and effect settings together, and CheckSound animates the icon through an effect frame to its
 * new state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraControllerNuanNuan : MonoBehaviour
{
#pragma warning disable 169
    public static CameraControllerNuanNuan instance;
    public GameObject bgmusicpic;
    public AudioClip bgmusic;
    public GameObject dialoguebox;
    public GameObject sjgbtn;
    public string sharePath;
    private tk2dCamera mainCamera;

    float timer = 0f;

    IEnumerator move()
    {
        // Slides the dialogue box 210 units left over half a second.
        iTween.MoveBy(dialoguebox, iTween.Hash("amount", new Vector3(-210f, 0f, 0f), "time", 0.5f));
        // The button stays disabled for one second while the box moves, then the box snaps back to
        // (450, 190, -2) and the button returns.
        sjgbtn.GetComponent<BoxCollider>().gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        dialoguebox.transform.position = new Vector3(450, 190, -2);
        sjgbtn.GetComponent<BoxCollider>().gameObject.SetActive(true);
    }

    void presssjg()
    {
        StartCoroutine("move");
    }

    void OnEnable()
    {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("off");
        }
        else
        {
            bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("on");
        }
        // On first activation OnEnable runs before Start, so two banner coroutines are started.
        StartCoroutine(ShowBanner());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (begin._instance.isGame)
            {
                begin._instance.HideView();
            }
            else
            {
                Application.Quit();
            }
        }
    }

    void Awake()
    {
        mainCamera = this.gameObject.GetComponent<tk2dCamera>();
        // Only the first resolution override is changed, so the array must have at least one
        // entry.
        mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
    }

    void Start()
    {
        StartCoroutine(ShowBanner());
        BackgroundMusicController.Instance.Play(bgmusic);
    }

    IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(2);
        //显示广告
        TJSDK.Instance.SetBannerUp(false);
        TJSDK.Instance.ShowBanner(null);
    }

    void SoundSwitch()
    {
        EffectMusicController.Instance.PlayButtonAudio();
        // The two settings are toggled separately, so they stay in step only if they started
        // equal.
        PlayerPrefsController.Instance.ChangeBgMusicState();
        PlayerPrefsController.Instance.ChangeSoundEffectState();
    }

    IEnumerator toon()
    {
        yield return new WaitForSeconds(0.1f);
        bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("M_yinyue_effect-hd");
        yield return new WaitForSeconds(0.1f);
        bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("on");
    }

    IEnumerator tooff()
    {
        yield return new WaitForSeconds(0.1f);
        bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("M_yinyue_effect-hd");
        yield return new WaitForSeconds(0.1f);
        bgmusicpic.GetComponent<tk2dSlicedSprite>().SetSprite("off");
    }

    void CheckSound()
    {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            StartCoroutine("toon");
        }
        else
        {
            StartCoroutine("tooff");
        }
    }
}
