/*
 * Drives the level-select menu. On wake it sets orientation and sleep behaviour, loads the
 * unlocked level count, localizes sprites, writes a share icon to disk and shows a hint once.
 * Level, endless, back and quit clicks change scene; the first three fade the Mask sprite to
 * opaque first. Share, rank and shop clicks call the SDK, the leaderboard and the shop panel. The
 * static SetUnlock and SetReviveTimes persist progress to PlayerPrefs and, through the static
 * instance, refresh which level buttons are open.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.IO;

public class UISceneMgr : MonoBehaviour {
    public tk2dUIItem[] levelBtns;
    public tk2dUIItem endlessBtn;
    public tk2dUIItem quitBtn;
    public tk2dUIItem shareBtn;
    public tk2dUIItem rankBtn;
    public tk2dUIItem shopBtn;
    public tk2dUIItem backBtn;

    public GameObject Mask;
    /// <summary>
    /// Static, so the hint plays once per app run even if this scene loads again.
    /// </summary>
    private static bool isShow;

    public GameObject hintBG;
    public GameObject hintBG_pellador;
    public GameObject hintSprite;
    public GameObject hintTextSprite;
    public Texture2D ico;
    private string sharePath;

    //多语言制作
    public tk2dSprite nameSprite;
    public tk2dSprite[] levelSprites;
    public tk2dSlicedSprite[] levelLockSprites;
    public tk2dSprite endlessSprite;
    public tk2dSlicedSprite endlessLockSprite;
    public tk2dSprite quitSprite;
    public tk2dSprite headSetSprite;
    public tk2dSprite shareSprite;
    public tk2dSprite rankSprite;
    public static string[] shareStr =
    {
        "O(∩_∩)O~~不要停下来！八分音符酱！好玩，新奇，玩了根本停不下来，点击链接，快来与我一起玩耍吧！",
        "谁说小游戏没有大制作，超级上瘾的游戏等你来",
        "要不是隔壁老王来敲门，这个游戏我估计就可以通关了",
        "娇喘一下午，换尽所有姿势。。。累死宝宝了，这个游戏。。。"
    };

    /// <summary>
    /// Language code from Localization, used as the suffix of every localized sprite name.
    /// </summary>
    public static string language = string.Empty;

    public static UISceneMgr instance;
    public AudioClip bg;
    private string info = string.Empty;

    void Awake() {
        instance = this;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        Mask.gameObject.SetActive(true);
        GamePanelMgr.ReviveCount = 0;
        TJSingleton<TJSDK>.Instance.Setup();
        // Defaults to 1, so a fresh install has only the first level open.
        GlobalData.unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
        ShowHint();
        Localization();
        WriteIcon();
        rankBtn.gameObject.SetActive(false);
    }

    private void OnEnable() {
        quitBtn.OnClick += QuitBtnClick;
        shareBtn.OnClick += ShareBtnClick;
        rankBtn.OnClick += RankBtnClick;
        shopBtn.OnClick += ShopBtnClick;
        backBtn.OnClick += BackBtnClick;
        for (int a = 0; a < levelBtns.Length;a++ )
        {
            levelBtns[a].OnClickUIItem += LevelBtnClick;
        }
        endlessBtn.OnClick += EndlessBtnClick;
    }

    private void OnDisable() {
        quitBtn.OnClick -= QuitBtnClick;
        shareBtn.OnClick -= ShareBtnClick;
        rankBtn.OnClick -= RankBtnClick;
        shopBtn.OnClick -= ShopBtnClick;
        backBtn.OnClick -= BackBtnClick;
        for (int a = 0; a < levelBtns.Length; a++)
        {
            levelBtns[a].OnClickUIItem -= LevelBtnClick;
        }
        endlessBtn.OnClick -= EndlessBtnClick;
    }

    void Start() {
        
        Color color = new Color(1,1,1,1);

        BackgroundMusicController.Instance.Play(bg);

        // Tweens a local color from alpha 1 to 0 over one second and copies it to the Mask on each
        // update, fading out the cover shown in Awake.
        DOTween.ToAlpha(()=>color,x=>color = x,0f, 1f).OnUpdate(delegate() {
            Mask.GetComponent<tk2dSlicedSprite>().color = color;
        });

        // Button b is open when unLockNum > b. With unLockNum 2, buttons 0 and 1 are enabled with
        // their lock sprites hidden, and button 2 stays locked. levelLockSprites needs at least as
        // many entries as levelBtns.
        for(int b = 0; b <levelBtns.Length; b++)
        {
            levelLockSprites[b].GetComponent<Renderer>().enabled = GlobalData.unLockNum > b ? false : true;
            levelBtns[b].enabled = GlobalData.unLockNum > b ? true : false;
        }
    }
	private void WriteIcon(){
		// The written path is kept in sharePath and sent with every share.
		byte[] bytes = ico.EncodeToJPG();
		sharePath = string.Format("{0}/ShareIcon{1}.jpg", Application.persistentDataPath,"9527");
		File.WriteAllBytes(sharePath, bytes);
	}

    void Localization() {
        language = ZHLocalization.GetLanguageAB(Application.systemLanguage);
        nameSprite.SetSprite(string.Format("gameName_{0}", language));
        for (int i = 0; i < levelSprites.Length; i++) {
            // For a language code X, button 0 gets Stage1_X, button 1 Stage2_X, and so on.
            levelSprites[i].SetSprite(string.Format("Stage{0}_{1}", i + 1, language));
        }
        quitSprite.SetSprite(string.Format("Quit_{0}",language));
        headSetSprite.SetSprite(string.Format("splash_{0}", language));
        shareSprite.SetSprite(string.Format("share_{0}",language));
        rankSprite.SetSprite(string.Format("rank_{0}", language));
    }
    private void ShowHint() {
        if (!isShow) {
            isShow = true;
            hintBG.SetActive(true);
            // Starts a chain: the hint fades in over 0.5 s, HideHint waits 2 s, the hint fades out
            // over 0.5 s, then HideBG fades the background over 0.5 s and CloseHint deactivates
            // it, about 3.5 s in all.
            Util.AlphaTo(hintSprite, 0f, 1f, 0.5f, HideHint);
            Util.AlphaTo(hintTextSprite, 0f, 1f, 0.5f, null);
        }
    }
    void HideHint() {
        StartCoroutine("WaitForHide");
    }

    IEnumerator WaitForHide() {
        yield return new WaitForSeconds(2f);
        Util.AlphaTo(hintSprite, 1f, 0f, 0.5f, HideBG);
        Util.AlphaTo(hintTextSprite, 1f, 0f, 0.5f, null);
    }

    void HideBG() {
        Util.AlphaTo(hintBG, 1f, 0f, 0.5f, CloseHint);
    }
    void CloseHint() {
        hintBG.SetActive(false);
    }

    public static void SetReviveTimes(int num)
    {
        // Reads the stored count, defaulting to 1, and only raises it. With 1 stored,
        // SetReviveTimes(10) stores 10; after int.MaxValue, a call with 10 changes nothing.
        GlobalData.reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
        if (num > GlobalData.reviveTimes)
        {
            PlayerPrefs.SetInt("ReviveTimes", num);
            GlobalData.reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
        }
    }

    public static void SetUnlock(int num)
    {
        // Same raise-only rule: SetUnlock(3) with 1 stored stores 3, opening levels 1 to 3.
        GlobalData.unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
        if (num > GlobalData.unLockNum)
        {
            PlayerPrefs.SetInt("UnLockNum", num);
            GlobalData.unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
        }
        // Applies the same rule as Start at once when the menu exists; otherwise the stored value
        // is picked up on the next load.
        if (instance != null)
        {
            for (int b = 0; b < instance.levelBtns.Length; b++)
            {
                instance.levelLockSprites[b].GetComponent<Renderer>().enabled = GlobalData.unLockNum > b ? false : true;
                instance.levelBtns[b].enabled = GlobalData.unLockNum > b ? true : false;
            }
        }
        
    }

    private void LevelBtnClick(tk2dUIItem btn) {
        for(int a=0;a<levelBtns.Length;a++)
        {
            if(btn == levelBtns[a])
            {
                GlobalData.gameMode = GameModel.LEVEL;
                // Button index a maps to level a + 1, so the first button starts level 1.
                GlobalData.curLevel = a+1;
                // The scene changes only after the Mask fades to opaque over one second; disabling
                // the button keeps it from firing again during the fade.
                Util.AlphaTo(Mask.gameObject, 0f, 1f, 1f, delegate () {
                    MonoSingleton<GameSceneMgr>.Instance.ChangeScene(GameSceneMgr.SceneEnum.BFGame);
                });
                GameSoundMgr.Instance.PlayBtnSound();
                btn.enabled = false;
                break;
            }
        }
        
        
    }
    void EndlessBtnClick() {
        GlobalData.gameMode = GameModel.ENDLESS;      
        Util.AlphaTo(Mask.gameObject, 0f, 1f, 1f, SwitchScene);
        GameSoundMgr.Instance.PlayBtnSound();
        // Disabled so repeated clicks during the fade don't start another transition.
        endlessBtn.enabled = false;
    }
    void SwitchScene() {
        MonoSingleton<GameSceneMgr>.Instance.ChangeScene(GameSceneMgr.SceneEnum.BFGame);
    }

    void QuitBtnClick() {
        Debug.Log("Quit Game");
        MonoSingleton<GameSceneMgr>.Instance.ChangeScene(GameSceneMgr.SceneEnum.start);
    }

    void ShareBtnClick()
    {
		Debug.Log("Share Game");
		// The int Random.Range excludes its upper bound, so any share text can be picked and the
		// index stays in range.
		TJSingleton<TJSDK>.Instance.Share("八分音符酱-游戏输出全靠吼", shareStr[Random.Range(0, shareStr.Length)], sharePath, "http://wap.game.oppomobile.com/game/index/gameId/YOUR_GAME_ID/sourceCode/2001/clickIndex/2", null);
    }

    void RankBtnClick() {
        Debug.Log("Rank Game");
        MonoSingleton<GameCenterMgr>.Instance.ShowLeaderboardUI();
    }

    void ShopBtnClick() {
        Debug.Log("ShopBtnClick");
        ShopMgr.instance.ShowPanel();
    }

    void BackBtnClick() {
        Debug.Log("JumpBtnClick");
        // Reset to transparent black before fading in over 0.5 s, so the screen turns dark rather
        // than the white used in Start.
        Mask.GetComponent<tk2dSlicedSprite>().color = new Color(0, 0, 0, 0);
        Util.AlphaTo(Mask.gameObject, 0f, 1f, 0.5f, delegate()
        {
            MonoSingleton<GameSceneMgr>.Instance.ChangeScene(GameSceneMgr.SceneEnum.start);
        });
        GameSoundMgr.Instance.PlayBtnSound();
        backBtn.enabled = false;
    }

    /// <summary>
    /// Opens the same panel as ShopBtnClick, taking the clicked item to match the OnClickUIItem
    /// handler signature.
    /// </summary>
    public void EnterStore(tk2dUIItem btn)
    {
        ShopMgr.instance.ShowPanel();
    }
}
