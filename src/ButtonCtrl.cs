/*
 * Shows a menu of three start buttons and sends each click to a game. The first button hands off
 * to BeiginButton's start handler, and the other two hide the menu and switch scenes through
 * GameSceneMgr. Those two stay hidden until a coroutine started in Start polls TJSDK's ad location
 * state past UnInit and finds it Open. The result is kept in a static flag, so a later instance
 * shows or hides them in Awake without waiting.
 */
using UnityEngine;
using System.Collections;
using TapTap.TapAd;
using TapTap.TapAd.Internal;
public class ButtonCtrl : MonoSingleton<ButtonCtrl>
{
    public GameObject btns;

    // Buttons
    public tk2dUIItem StartYumaoqiuBtn;
    public tk2dUIItem StartBafenyinfuBtn;
    public tk2dUIItem StartTanchisheBtn;


    /// <summary>
    /// Static, so once set to true it outlives this object, and a recreated menu shows the two
    /// buttons straight from Awake.
    /// </summary>
    static  bool isShowBtns = false;

    void Awake()
    {
        StartBafenyinfuBtn.gameObject.SetActive(isShowBtns);
        StartTanchisheBtn.gameObject.SetActive(isShowBtns);
    }

    void Start()
    {
        StartCoroutine(CheckState());
    }

    IEnumerator CheckState()
    {
        // Waits two frames before polling, then checks every 0.1 s; if the state settles on
        // anything other than Open, the buttons stay as Awake left them.
        yield return 1;

        yield return 1;

        
       while (TJSingleton<TJSDK>.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
        {
            
            yield return new WaitForSeconds(0.1f);
        }
        if ( TJSingleton<TJSDK>.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            isShowBtns = true;
            StartBafenyinfuBtn.gameObject.SetActive(isShowBtns);
            StartTanchisheBtn.gameObject.SetActive(isShowBtns);

        }


    }

    void OnEnable()
    {
        // Handlers are attached on enable and removed on disable, so a disabled menu gets no
        // clicks and re-enabling does not attach them twice.
        StartYumaoqiuBtn.OnClick += StartYumaoqiu;
        StartBafenyinfuBtn.OnClick += StartBafenyinfu;
        StartTanchisheBtn.OnClick += StartTanchishe;
    }

    void OnDisable()
    {
        StartYumaoqiuBtn.OnClick -= StartYumaoqiu;
        StartBafenyinfuBtn.OnClick -= StartBafenyinfu;
        StartTanchisheBtn.OnClick -= StartTanchishe;
    }

    public void ShowBtn()
    {
        btns.SetActive(true);
    }

    public void HideBtn()
    {
        btns.SetActive(false);
    }

    public void StartYumaoqiu()
    {
        HideBtn();
        BeiginButton._instance.StartBtnClick();
    }

    void StartBafenyinfu()
    {
        HideBtn();
        GameSceneMgr.Instance.ChangeScene(GameSceneMgr.SceneEnum.BFUI);
    }

    void StartTanchishe()
    {
        HideBtn();
        GameSceneMgr.Instance.ChangeScene(GameSceneMgr.SceneEnum.TCSGame);
    }
}
