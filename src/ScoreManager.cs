/*
 * Keeps the player and computer scores for a first-to-7 match and shows them as number sprites on
 * either side of a central separator. ScoreAdd raises one side; while both sides are below 7 it
 * starts the next rally half a second later through GameEventManager.TriggerGameStart. When a side
 * reaches 7 it reports the result to pref2. A player win then shows the win screen with particles
 * and a character unlock. A loss is passed to BeiginButton by SendMessage. win1 lets other scripts
 * check for a won match.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager _instance;

    // 角色&敌人的文本显示(X-X)
    public tk2dSprite PlayerScore;
    public tk2dSprite ComputerScore;
    public tk2dSprite Score;
    public GameObject PauseButton;

    // 角色和敌人的分数
    int Score1;
    /// <summary>
    /// Score1 is the player and Score2 the computer; ScoreClear sets both to 0, and ScoreAdd is the
    /// only place they rise.
    /// </summary>
    int Score2;


    /// <summary>
    /// Win effects: off at Start and in win1, and on after a player win.
    /// </summary>
    public ParticleSystem[] ParticleSys = new ParticleSystem[3];

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
    }

    void OnDisable()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
    }
    // Use this for initialization
    void Start()
    {
        Score.spriteId = Score.GetSpriteIdByName("Num-");
        ScoreClear();
        for (int i = 0; i < 3; i++)
        {
            ParticleSys[i].enableEmission = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 是否赢了 in RightPlayContol
    public bool win1()
    {

        // Also turns the win particles off, so a call both tests for the win and stops the effect.
        if (Score1 == 7)
        {
            for (int i = 0; i < 3; i++)
            {
                ParticleSys[i].enableEmission = false;
            }
            return true;
        }
        else
        {
            return false;
        }

    }

    public void ScoreClear()
    {
        PauseButton.SetActive(true);
        Score1 = Score2 = 0;

        Score.spriteId = Score.GetSpriteIdByName("Num-");
        // Places the numbers 0.35 to each side of the separator; the win layout in ScoreAdd moves
        // them, so clearing puts them back.
        PlayerScore.transform.position = new Vector3(Score.transform.position.x - 0.35f, Score.transform.position.y, Score.transform.position.z);
        ComputerScore.transform.position = new Vector3(Score.transform.position.x + 0.35f, Score.transform.position.y, Score.transform.position.z);


        // Sprite names are built from the value, e.g. Num0 after a clear or Num3 for 3; only
        // values 0 to 6 are shown this way.
        PlayerScore.spriteId = PlayerScore.GetSpriteIdByName("Num" + Score1);
        ComputerScore.spriteId = ComputerScore.GetSpriteIdByName("Num" + Score2);

    }

    public void ScoreAdd(int i)
    {
        if (i == 1)
        {
            Score1++;
        }
        if (i == 2)
        {
            Score2++;
        }
        // For example, from 6-3 a player point gives 7-3 and takes the win branch, while from 2-3
        // it gives 3-3, updates the display and schedules the next rally.
        if (Score1 < 7 && Score2 < 7)
        {
            PlayerScore.spriteId = PlayerScore.GetSpriteIdByName("Num" + Score1);
            ComputerScore.spriteId = ComputerScore.GetSpriteIdByName("Num" + Score2);
            StartCoroutine(GameBegin());
        }
        else
        {
            // 玩家赢
            if (Score1 == 7)
            {
                pref2._instance.Result(true);
                GetComponent<AudioSource>().Play();

                Score.spriteId = Score.GetSpriteIdByName("youwin");
                PlayerScore.spriteId = PlayerScore.GetSpriteIdByName("win2");
                ComputerScore.spriteId = ComputerScore.GetSpriteIdByName("win3");


                // 文字更新为WIN
                PlayerScore.transform.position = new Vector3(0, .3f, -3);
                ComputerScore.transform.position = new Vector3(0, -.3f, -3);

                BeiginButton._instance.WinGame();

                for (int j = 0; j < 3; j++)
                {
                    ParticleSys[j].enableEmission = true;
                }

                PauseButton.SetActive(false);

                // 开发新角色——需要传入玩家成绩，解锁新角色
                pref2._instance.UnlockCharactor();
            }
            else
            {
                pref2._instance.Result(false);
                // SendMessage calls the method named continue4 on BeiginButton's GameObject.
                BeiginButton._instance.gameObject.SendMessage("continue4");
                Debug.Log("Lose");
            }

        }
    }

    /// <summary>
    /// The 0.5 s wait uses scaled time, so the next rally does not start while the game is paused.
    /// </summary>
    IEnumerator GameBegin()
    {
        yield return new WaitForSeconds(.5f);
        GameEventManager.TriggerGameStart();
    }

    void GameStart()
    {

    }

    void GameOver()
    {

    }

}
