/*
 * Drives the right-hand stickman from four input flags set by the arrow and hit scripts. It moves,
 * jumps, swings and serves with iTween tweens, and tracks contact with the wall and net to stop
 * movement. Play input is handled only while BeiginButton.condition is 4. GameStart, raised
 * through GameEventManager, resets the position and puts the player in serve state. While Serve is
 * true, every frame pins the shuttle to the serve point as a kinematic body. iTween finds
 * callbacks such as JumpComplete and UpHitComplete by name on this GameObject, so renaming them
 * breaks the tween chains.
 */
using UnityEngine;
using System.Collections;

public class RightPlayerControl : MonoBehaviour {

    public static RightPlayerControl _instance;

    // 移速和跳速
    public float MoveSpeed;
    public float JumpHeight;

    // 地面阴影，击打（上、下），角色，羽毛球，发球点
    public GameObject Shadow;
    public GameObject Hand1;
    public GameObject Hand2;
    public GameObject Stickman;
    public GameObject Badminton;
    public GameObject ServePoint;

    // 击打角度
    public Vector3 StartRotation;
    public Vector3 EndRotation;
    public Vector3 ServeRotation;
    public Vector3 StartRotation2;

    /// <summary>
    /// Hitting is true while a swing is requested or running, UpDownJudge picks an overhead (true)
    /// or low (false) swing, and Serve is true while the shuttle is held at the serve point.
    /// </summary>
    bool Hitting;
    bool UpDownJudge;
    bool Serve;

    // 是否碰到墙或网
    bool touchingWall;
    bool touchingNet;

    // 方向键
    bool[] ArrowWork = new bool[4];

    // Shadow判断
    bool IsJump;

    // 角色的高度
    float PosY;

    // 角色动画
    tk2dSpriteAnimator RightAnim;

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
    void Start () {
        PosY = -2.33f;
        RightAnim = GetComponent<tk2dSpriteAnimator>();

    }

    void GameStart()
    {
        IsJump = false;

        // Index 3, the serve flag, is not cleared here; it is cleared when a serve is taken.
        for (int i = 0; i < 3; i++)
        {
            ArrowWork[i] = false;
        }
        Serve = true;
        Shadow.SetActive(true);
        Hitting = false;
        UpDownJudge = true;
        touchingWall = false;
        touchingNet = false;

        transform.position = new Vector3(-2.3f, -2.33f, -1f);
    }

    void GameOver()
    {

    }

    public bool getServe
    {
        get { return Serve; }
        set { Serve = value; }
    }

    public bool getHitting
    {
        get { return Hitting; }
        set { Hitting = value; }
    }

    public bool getUpDownJudge
    {
        get { return UpDownJudge; }
        set { UpDownJudge = value; }
    }

    /// <summary>
    /// Clears Hitting 1 s after a low swing starts; the wait is in scaled time, so it lasts through
    /// a pause.
    /// </summary>
    IEnumerator DownComplete()
    {
        yield return new WaitForSeconds(1);
        Hitting = false;
    }

    void GoForeward()
    {
        RightAnim.Play("RightRunForeward");
    }
    void GoBackward()
    {
        RightAnim.Play("RightRunBackward");
    }

    void UpHitComplete()
    {
        iTween.RotateTo(Hand1, iTween.Hash("rotation", StartRotation, 
                "time", 0.3f, "onComplete" , "UpHitComplete2" , "onCompleteTarget" , gameObject));
        // Update starts a new swing tween on every frame while Hitting and UpDownJudge hold, so
        // clearing Hitting here ends that.
        Hitting = false;
    }

    void UpHitComplete2()
    {
        Hitting = false;
        // After an overhead swing both arms snap to their rest angles; after a low swing they stay
        // where the tween left them.
        if (UpDownJudge)
        {
            Hand1.transform.rotation = Quaternion.Euler(StartRotation.x, StartRotation.y, StartRotation.z);
            Hand2.transform.rotation = Quaternion.Euler(0, 0, 15);
        }
    }

    void JumpComplete()
    {
        // Brings the stickman back to PosY over 0.4 s; IsJump clears at once, so another jump can
        // begin during the descent.
        iTween.MoveTo(Stickman, iTween.Hash("y", PosY, "time", 0.4f , "easetype" , "easeOutCubic"));
        IsJump = false;
        Shadow.SetActive(true);

    }

    void ServeComplete() {
        iTween.RotateTo(Hand2, iTween.Hash("rotation", StartRotation2,
              "time", 0.8f));
    }
    /// <summary>
    /// Index 0 is back (moves right), 1 jump, 2 forward (moves left) and 3 serve; jump and serve
    /// clear themselves after one use, while the arrows stay set until released.
    /// </summary>
    public void GetArrowDown(int i , bool check) {
        ArrowWork[i] = check;
    }
    
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Wall"))
        {
            touchingWall = true;
        }
        else if (coll.CompareTag("Net"))
        {
            touchingNet = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.CompareTag("Wall"))
        {
            touchingWall = false;
        }
        else if (coll.CompareTag("Net"))
        {
            touchingNet = false;
        }
    }
    
    
    // Update is called once per frame
    void Update () {
        if (BeiginButton._instance.condition == 4)
        {
            if (ArrowWork[2])
            {
                // While serving, forward movement is allowed only when x is below -2; from the
                // start at -2.3 this holds, but backing up past -2 blocks it until the serve is
                // taken.
                if (Serve == false || transform.position.x < -2)
                {
                    GoForeward();
                    if (!touchingNet)
                    {
                        // Forward is toward negative x; the step is scaled by deltaTime, so it
                        // stops when timeScale is 0.
                        transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
                    }
                }
            }

            // 后退
            if (ArrowWork[0])
            {
                GoBackward();
                if (!touchingWall)
                    transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
            }
            // 当不在跳的时候可跳
            if (ArrowWork[1] && !IsJump)
            {
                Shadow.SetActive(false);
                IsJump = true;
                // Rises JumpHeight above PosY in 0.4 s, and JumpComplete brings it down in another
                // 0.4 s; the flag is cleared so one tap gives one jump.
                iTween.MoveTo(Stickman, iTween.Hash("y", PosY + JumpHeight, "time", 0.4f,
                    "oncomplete", "JumpComplete", "onCompleteTarget", gameObject, "easetype", "easeOutCubic"));
                GetArrowDown(1, false);
            }
            if (ArrowWork[0] == false && ArrowWork[2] == false) {
                // With neither direction held, the run animation stops on the idle sprite Right0.
                RightAnim.Stop();
                    transform.GetComponent<tk2dSprite>().SetSprite("Right0");
            }

            // 如果可以击球并且点击了手机
            if (Hitting && UpDownJudge)
            {
                iTween.RotateTo(Hand1, iTween.Hash("rotation", EndRotation, "time", 0.25f
                    , "oncomplete", "UpHitComplete", "onCompleteTarget", gameObject,"easetype","linear"));
            }

            if (Hitting && !UpDownJudge)
            {
                // A new RotateBy and a new DownComplete start on each frame while this holds,
                // until the first one to finish clears Hitting.
                iTween.RotateBy(Hand2, iTween.Hash("z", 1f, "time", 1.2f,
                 "oncomplete", "UpHitComplete2", "onCompleteTarget", gameObject));
                StartCoroutine(DownComplete());
            }

            // 按C回到发球状态

            if (Input.GetKeyDown(KeyCode.C))
            {
                Serve = true;
            }

            if (ArrowWork[3] && Serve)
            {
                // Releases the shuttle to physics, swings the arm through ServeComplete and hands
                // the launch to BallMove; both serve flags are cleared so this fires once.
                Badminton.GetComponent<Rigidbody2D>().isKinematic = false;
                iTween.RotateTo(Hand1, iTween.Hash("rotation", StartRotation, "time", 0.15f,
                    "onComplete", "ServeComplete", "onCompleteTarget", gameObject , "easetype" , "linear"));

                Serve = false;
                BallMove.Instance.Serve();
                GetArrowDown(3, false);
            }

        }
        // Runs in every condition: while serving, the shuttle is put back at the serve point on
        // each frame and made kinematic so gravity cannot move it, and the floor-hit flag is
        // cleared.
        if (Serve)
        {
            BallMove.Instance.SetHitFloor(false);
            iTween.RotateTo(Hand1, iTween.Hash("rotation", EndRotation, "time", 0.1f));
            Hand2.transform.localRotation = Quaternion.Euler(0, 180, 180);
            Badminton.transform.position = ServePoint.transform.position;
            Badminton.transform.rotation = ServePoint.transform.rotation;
            Badminton.GetComponent<Rigidbody2D>().isKinematic = true;

        }

    }
}
