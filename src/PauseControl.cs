/*
 * Pauses the game when this object is clicked. It freezes time with Time.timeScale 0, shows the
 * Ball object enlarged 4x at the centre with sprite win1, and sets the pause screen buttons to
 * Back, Begin and Exit. NoPause undoes this: it restores time scale 1 and moves the first button
 * to y 10. It also picks the second button's sprite from MusicControl's sound flag. Other input
 * scripts read pause to ignore clicks while paused.
 */
using UnityEngine;
using DG.Tweening;
public class PauseControl : MonoBehaviour {

    public static PauseControl _instance;

    // Pause时Ball的位置
    public GameObject Ball;

    // 暂停界面上的按钮
    public GameObject[] Button = new GameObject[4];

    // Pause判断
    bool Pause;
    private float m_fScreenWidth;
    private float m_fScreenHeight;
    private float m_fScaleWidth;
    private float m_fScaleHeight;
    private float pingmuindex;
    void Awake()
    {
        _instance = this;
        // 960x640 is the reference size, and pingmuindex is the width scale divided by the height
        // scale. For example, a 1920x1080 screen gives 2 / 1.6875 ≈ 1.185, so -1.32 * pingmuindex
        // places the button at x ≈ -1.56.
        m_fScreenWidth = 960f;
        m_fScreenHeight = 640f;
        m_fScaleWidth = Screen.width / m_fScreenWidth;
        m_fScaleHeight = Screen.height / m_fScreenHeight;
        pingmuindex = m_fScaleWidth / m_fScaleHeight;

    }
    public bool pause
    {
        get { return Pause; }
        set { Pause = value; }
    }
    void OnMouseDown()
    {
        if (!Pause)
        {

            Pause = true;
            // With timeScale at 0, deltaTime-based movement and WaitForSeconds coroutines halt
            // until NoPause sets it back to 1.
            Time.timeScale = 0;
            Ball.SetActive(true);

            Ball.transform.localScale = new Vector3(4f, 4f, 1f);
            Ball.GetComponent<tk2dSprite>().spriteId = Ball.GetComponent<tk2dSprite>().GetSpriteIdByName("win1");

            Ball.transform.position = new Vector3(0, 0, -2);

            //更新Button属性
            Button[0].GetComponent<tk2dSprite>().spriteId = Button[0].GetComponent<tk2dSprite>().GetSpriteIdByName("Back");
            Button[1].GetComponent<tk2dSprite>().spriteId = Button[1].GetComponent<tk2dSprite>().GetSpriteIdByName("Begin");
            Button[2].GetComponent<tk2dSprite>().spriteId = Button[1].GetComponent<tk2dSprite>().GetSpriteIdByName("Exit");

            Button[0].transform.position = new Vector3(-1.32f * pingmuindex, .1f, -3);
            Debug.Log("Pause");
        }
    }

    public void NoPause()
    {
        Ball.SetActive(false);
        Time.timeScale = 1;
        Pause = false;

        // Moves the first button up to y 10, away from the y 0.1 that OnMouseDown gives it while
        // paused.
        Button[0].transform.position = new Vector3(-1.32f * pingmuindex, 10f, -3);
        Button[0].GetComponent<tk2dSprite>().spriteId = Button[0].GetComponent<tk2dSprite>().GetSpriteIdByName("Begin");
        Button[2].GetComponent<tk2dSprite>().spriteId = Button[1].GetComponent<tk2dSprite>().GetSpriteIdByName("feedback");
        if (MusicControl._instance.getSound)
        {
            Button[1].GetComponent<tk2dSprite>().spriteId = Button[1].GetComponent<tk2dSprite>().GetSpriteIdByName("SoundOff");
        }
        else
        {
            Button[1].GetComponent<tk2dSprite>().spriteId = Button[1].GetComponent<tk2dSprite>().GetSpriteIdByName("SoundOn");
        }

    }

    // Use this for initialization
    void Start()
    {
        Pause = false;
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
