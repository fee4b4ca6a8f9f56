/*
 * Controls the start-menu buttons, which stay hidden until the ad SDK reports a settled location
 * state. Awake hides the three game buttons. Start then runs ChangeCheck, which waits two frames
 * and polls every 0.1 s while the state is UnInit. If the state is Open it shows the buttons and
 * hides the star and title art; otherwise it shows that art. Click handlers are attached in
 * OnEnable and removed in OnDisable, and each handler hides the button group before starting a
 * game or changing scene.
 */
using UnityEngine;
using System.Collections;

public class ButtonControllerNuan : MonoBehaviour {
    public static ButtonControllerNuan _instance;
    public GameObject btns;

    public tk2dUIItem startGame;
    public tk2dUIItem tanChiSheGame;
    public tk2dUIItem baFenGame;

    public GameObject starGo;
    public GameObject titleGo;
    public GameObject title2Go;
    public GameObject startGameGo;

    private bool isShowBtn = false;

    void Awake()
    {
        _instance = this;

        startGame.gameObject.SetActive(isShowBtn);
        tanChiSheGame.gameObject.SetActive(isShowBtn);
        baFenGame.gameObject.SetActive(isShowBtn);
    }

    void Start()
    {
        StartCoroutine(ChangeCheck());
    }

    public IEnumerator ChangeCheck()
    {
        // Each yield of a plain value waits one frame, so polling starts after two frames.
        yield return 1;
        yield return 1;
        while (TJSDK.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (TJSDK.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            isShowBtn = true;
            tanChiSheGame.gameObject.SetActive(isShowBtn);
            baFenGame.gameObject.SetActive(isShowBtn);
            startGame.gameObject.SetActive(isShowBtn);
            SetGo(true);
        }
        else
        {
            SetGo(false);
        }
    }

    /// <summary>
    /// Same check as ChangeCheck, except that an Open state also reactivates this object.
    /// </summary>
    public IEnumerator ChangeCheck2()
    {
        yield return 1;
        yield return 1;
        while (TJSDK.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (TJSDK.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            gameObject.SetActive(true);
            isShowBtn = true;
            tanChiSheGame.gameObject.SetActive(isShowBtn);
            baFenGame.gameObject.SetActive(isShowBtn);
            startGame.gameObject.SetActive(isShowBtn);
            SetGo(true);
        }
        else
        {
            SetGo(false);
        }

    }

    void OnEnable()
    {
        startGame.OnClick += StartGame;
        tanChiSheGame.OnClick += StartTanchishe;
        baFenGame.OnClick += StartBafenyinfu;

        // After a replay the object hides itself on the next frame through HideOnReplay. The click
        // handlers attached above are then removed again by OnDisable.
        if (showmanager.replaypressed)
        {
            StartCoroutine(HideOnReplay());
        }
    }

    // This object cannot be deactivated while it is being activated, so it waits one frame.
    IEnumerator HideOnReplay()
    {
        yield return null;
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        startGame.OnClick -= StartGame;
        tanChiSheGame.OnClick -= StartTanchishe;
        baFenGame.OnClick -= StartBafenyinfu;
    }

    public void ShowButton()
    {
        btns.SetActive(true);
    }

    public void HideButton()
    {
        btns.SetActive(false);
    }

    public void StartGame()
    {
        HideButton();
        // The button group is hidden before control passes to begin._instance.startfunc.
        begin._instance.startfunc();
    }

    void StartBafenyinfu()
    {
        HideButton();
        GameSceneMgr.Instance.ChangeScene(GameSceneMgr.SceneEnum.BFUI);
    }

    void StartTanchishe()
    {
        HideButton();
        GameSceneMgr.Instance.ChangeScene(GameSceneMgr.SceneEnum.TCSGame);
    }

    /// <summary>
    /// true means the game buttons are shown, so the star, title and start art are hidden; false
    /// shows that art.
    /// </summary>
    void SetGo(bool b)
    {
        if (b)
        {
            starGo.SetActive(false);
            titleGo.SetActive(false);
            title2Go.SetActive(false);
            startGameGo.SetActive(false);
        }
        else
        {
            starGo.SetActive(true);
            titleGo.SetActive(true);
            title2Go.SetActive(true);
            startGameGo.SetActive(true);
        }
    }
}
