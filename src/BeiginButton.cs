/*
 * Runs the menu flow from one tappable button whose Condition selects the screen: 1 title, 2 level
 * choice, 3 level choice with the right player shown, 4 in play, 5 game over. OnMouseDown plays
 * the click sound and, by Condition, starts a coroutine that rearranges the shared scene objects
 * (background, title, players, ball sprite, score and anchors) and sets the next Condition.
 * AutoControl and BallMove read condition and act only in 4. continue3 and WinGame1 start a match
 * by setting 4, clearing the score and raising GameStart. continue4 builds the game-over screen,
 * and continue1 returns to level choice.
 */
using UnityEngine;
using System.Collections;

public class BeiginButton : MonoBehaviour {
	public GameObject BeginBG;
	public GameObject Title;
	public GameObject Ball;
	public GameObject LeftMan;
	public GameObject RightMan;
	public GameObject ChooseBG;
	public GameObject RightLight;
	public GameObject Score;
	public GameObject[] Anchor=new GameObject[5];
	public GameObject Key;
	public AudioClip[] music = new AudioClip [3];
	public GameObject share;
	public GameObject feedback;
	private float m_fScreenWidth ;  
	private float m_fScreenHeight;  
	private float m_fScaleWidth  ;  
	private float m_fScaleHeight ;  
	private float pingmuindex;
	private int Condition;
	/// <summary>
	/// Assigned in Awake, so other scripts can read it only after this object has awoken.
	/// </summary>
	public static BeiginButton _instance;

	void Awake()
	{
		_instance = this;
		pingmuindex = 2*0.5925f;
		// Widens the backgrounds and title horizontally by 1.185 (x scale 1 becomes 1.185);
		// heights are unchanged.
		BeginBG.transform.localScale = new Vector3(BeginBG.transform.localScale.x*pingmuindex,BeginBG.transform.localScale.y,BeginBG.transform.localScale.z);
		ChooseBG.transform.localScale = new Vector3(ChooseBG.transform.localScale.x*pingmuindex,ChooseBG.transform.localScale.y,ChooseBG.transform.localScale.z);
		Title.transform.localScale = new Vector3(Title.transform.localScale.x*pingmuindex,Title.transform.localScale.y,Title.transform.localScale.z);
	}
	// Use this for initialization
	void Start () {
		// Shows the title screen at startup through BeginAnim, which sets Condition 1.
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		BeginAnim ();
	}

	public int condition
	{
		get{ return Condition;}
		set{ Condition = value;}
	}

	/// <summary>
	/// Fades and returns to level choice; case 1 of OnMouseDown hides the other buttons first.
	/// </summary>
	public void StartBtnClick () 
	{
		ButtonSound ();
		Fade._instance.fadeback ();
		StartCoroutine (continue1 ());

	}

	void OnMouseDown()
	{
		ButtonSound ();
		Debug.Log (Condition);
		switch (Condition) {
		case 1:
			MonoSingleton<ButtonCtrl>.Instance.HideBtn();
			StartBtnClick();
			break;
		// Case 2 moves on without a fade; case 3 fades first and then starts play.
		case 2:
			StartCoroutine (continue2());
			break;
		case 3:
			Fade._instance.fadeback ();
			StartCoroutine (continue3());
			break;
		case 4:
		// During play (Back on the pause panel) and on game over, a tap unpauses, fades and returns
		// to the level choice. An interstitial ad is shown only if one is ready.
		case 5:
			PauseControl._instance.NoPause(); 
			Fade._instance.fadeback();
			StartCoroutine (continue1 ());
			Debug.Log("BadGame +++++++++++++++++++++++++++++++");
			if (TJSingleton<TJSDK>.Instance.IsInsertReady()) {
				TJSingleton<TJSDK>.Instance.ShowInsert(null);
			}
			break;
		}
	}


public void ButtonSound()
{
	// music[2] is the click sound. music[0] plays on a win and music[1] on game over.
	if (MusicControl._instance.getSound) {
			GetComponent<AudioSource> ().clip = music [2];
			GetComponent<AudioSource>().Play ();
		}
	}

	IEnumerator continue1 ()
	{
		Debug.Log ("continue1");
		// Score, Key and anchors change at once; the layout after the 0.2 s wait is applied when
		// the wait ends.
		Score.SetActive (false);
		Key.SetActive (true);
		for (int i = 0; i < 5; i++)
		{
			Anchor[i].SetActive(false);
		}
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		yield return new WaitForSeconds (0.2f);
		share.SetActive (false);
		feedback.SetActive (false);
		// While getServe is true, BallMove's Battledore branch ignores the player's racket.
		RightPlayerControl._instance.getServe = true;
		ChooseBG.SetActive (true);
		BeginBG.transform.position = new Vector3 (0, 0, 2);
		// The button moves to x 3.55*1.185 ≈ 4.21, and the title scales in from 1.25 over 1 s.
		transform.position = new Vector3 (3.55f*pingmuindex, -2.12f, -1);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("ChooseLevel");
		Title.transform.position = new Vector3 (0, 2.72f, -1);
		iTween.ScaleFrom(Title,iTween.Hash("x",1.25f,"y",1.25f,"time",1f));
		LeftMan.transform.position = new Vector3 (-2.3f*pingmuindex, -1.5f, -1);
		RightMan.transform.position = new Vector3 (2.3f*pingmuindex, -1.5f, -1);
		RightMan.SetActive (false);
		RightLight.SetActive (false);
		// Condition 2: the next tap runs continue2. The right player stays hidden until then.
		Condition = 2;
		MusicControl._instance.MusicPlay();
		Ball.SetActive (false);
	}

	IEnumerator continue2()
	{
		Debug.Log ("continue2");
		share.SetActive (false);
		feedback.SetActive (false);
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		RightPlayerControl._instance.getServe = true;
		yield return new WaitForSeconds (0f);
		BeginBG.transform.position = new Vector3 (0, 0, 2);
		transform.position = new Vector3 (3.55f*pingmuindex, -2.12f, -1);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("ChooseLevel");
		Title.transform.position = new Vector3 (0, 2.72f, -1);
		LeftMan.transform.position = new Vector3 (-2.3f*pingmuindex, -1.5f, -1);
		// This step only reveals the right player and its light, and sets Condition 3 so the next
		// tap starts play.
		RightMan.SetActive (true);
		RightLight.SetActive (true);
		RightMan.transform.position = new Vector3 (2.3f*pingmuindex, -1.5f, -1);
		Condition = 3;
	}

	IEnumerator continue3()
	{
		Debug.Log ("continue3");
		share.SetActive (true);
		feedback.SetActive (true);
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		yield return new WaitForSeconds (0.2f);
		// The ball sprite is set to win1 and deactivated again in the same frame, so it ends
		// inactive.
		Ball.SetActive (true);
		Ball.transform.localScale = new Vector3(4,4,1);
		Ball.GetComponent<tk2dSprite> ().spriteId = Ball.GetComponent<tk2dSprite> ().GetSpriteIdByName ("win1");
		Ball.transform.position = new Vector3 (0, 0, -2);
		transform.position = new Vector3 (0, 10, 0);
		Ball.SetActive (false);
		Score.SetActive (true);
		for (int i = 0; i < 5; i++)
		{
			Anchor[i].SetActive(true);
		}
		Music2._instance.PlayMusic ();
		ChooseBG.SetActive (false);
		BeginBG.GetComponent<tk2dSprite> ().spriteId = BeginBG.GetComponent<tk2dSprite> ().GetSpriteIdByName ("PlayBg");
		BeginBG.transform.position = new Vector3 (0, 0.2f, 0);
		// Both players stand on y -2.33, the same value AutoControl uses as PosY.
		LeftMan.transform.position = new Vector3 (-2.3f*pingmuindex, -2.33f, -1);
		RightMan.transform.position = new Vector3 (2.3f*pingmuindex, -2.33f, -1);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("net");
		Title.transform.position = new Vector3 (0, -2.4f, -2);
		// Condition 4 lets AutoControl's and BallMove's Update act. ScoreClear and then GameStart
		// reset the scores and each listener's per-match state.
		Condition = 4;
		ScoreManager._instance.ScoreClear ();
		GameEventManager.TriggerGameStart();
	}

	IEnumerator continue4()
	{
		Debug.Log ("continue4");
		share.SetActive (false);
		feedback.SetActive (false);
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		// Condition 5 is set before the wait, so a tap during the 0.2 s already goes to the case
		// 4/5 branch.
		Condition = 5;
		if (MusicControl._instance.getSound) {
			GetComponent<AudioSource> ().clip = music[1];
			GetComponent<AudioSource> ().Play ();
		}
		RightPlayerControl._instance.getServe = true;
		for (int i = 0; i < 5; i++)
		{
			Anchor[i].SetActive(false);
		}
		yield return new WaitForSeconds (0.2f);
		Score.SetActive (false);
		ChooseBG.SetActive (true);
		BeginBG.transform.position = new Vector3 (0, 0, 2);
		// The button now shows Back, and Ball becomes a Lose badge at 1× scale beside the left
		// player.
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Back");
		transform.position = new Vector3 (3.55f*pingmuindex, -2.12f, -1);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("GameOver");
		Title.transform.position = new Vector3 (-2.47f*pingmuindex, 2.2f, -1);
		LeftMan.transform.position = new Vector3 (-2.82f*pingmuindex, -1.5f, -1);
		RightMan.SetActive (false);
		RightLight.SetActive (false);
		Ball.SetActive (true);
		Ball.transform.localScale = new Vector3(1,1,1);
		Ball.GetComponent<tk2dSprite> ().spriteId = Ball.GetComponent<tk2dSprite> ().GetSpriteIdByName ("Lose");
		Ball.transform.position = new Vector3 (-1.77f*pingmuindex, -0.34f, -2);
		iTween.ScaleFrom(Title,iTween.Hash("x",1.25f,"y",1.25f,"time",1f));
	}

	/// <summary>
	/// Win overlay only: a large win1 ball at the centre plus the win clip. Condition is left
	/// unchanged.
	/// </summary>
	public void WinGame()
	{
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		Ball.SetActive (true);
		Ball.transform.localScale = new Vector3(4,4,1);
		Ball.GetComponent<tk2dSprite> ().spriteId = Ball.GetComponent<tk2dSprite> ().GetSpriteIdByName ("win1");
		Ball.transform.position = new Vector3 (0, 0, -2);
			if (MusicControl._instance.getSound) {
				GetComponent<AudioSource> ().clip = music [0];
				GetComponent<AudioSource> ().Play ();
			}
	}
	/// <summary>
	/// Hides the overlay and starts a new match directly, like continue3 but without the wait, the
	/// music call or the share buttons.
	/// </summary>
	public void WinGame1()
	{
		Ball.SetActive (false);
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		transform.position = new Vector3 (0, 10, 0);
		Score.SetActive (true);
		for (int i = 0; i < 5; i++)
		{
			Anchor[i].SetActive(true);
		}
		ChooseBG.SetActive (false);
		BeginBG.GetComponent<tk2dSprite> ().spriteId = BeginBG.GetComponent<tk2dSprite> ().GetSpriteIdByName ("PlayBg");
		BeginBG.transform.position = new Vector3 (0, 0.2f, 0);
		LeftMan.transform.position = new Vector3 (-2.3f*pingmuindex, -2.33f, -1);
		RightMan.transform.position = new Vector3 (2.3f*pingmuindex, -2.33f, -1);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("net");
		Title.transform.position = new Vector3 (0, -2.4f, -2);
		Condition = 4;
		ScoreManager._instance.ScoreClear ();
		GameEventManager.TriggerGameStart();
	}

	public void WinGame2()
	{
		// Fades back to level choice through continue1.
		Fade._instance.fadeback ();
		StartCoroutine (continue1 ());
	}

	void FirstBeigin()
	{
		BeginBG.SetActive (false);
	}


	void BeginAnim()
	{
		share.SetActive (true);
		feedback.SetActive (true);
		Condition = 1;
		GetComponent<tk2dSprite> ().spriteId = GetComponent<tk2dSprite> ().GetSpriteIdByName ("Begin");
		Score.SetActive (false);
		for (int i = 0; i < 5; i++)
		{
			Anchor[i].SetActive(false);
		}
		ChooseBG.SetActive (false);
		BeginBG.transform.position = new Vector3 (0, 0, -2);
		BeginBG.GetComponent<tk2dSprite> ().spriteId = BeginBG.GetComponent<tk2dSprite> ().GetSpriteIdByName ("BeginBg");
		// The button goes to x -4*1.185 = -4.74. The ball flies in over 1 s from (-6.71, 4.42) to
		// (0.58, -0.84), and the title scales in from 1.25.
		transform.position = new Vector3 (-4f*pingmuindex, -2.4f, -3);
		Title.GetComponent<tk2dSprite> ().spriteId = Title.GetComponent<tk2dSprite> ().GetSpriteIdByName ("Title");
		Title.transform.position = new Vector3 (0f*pingmuindex, 1.65f, -3);
		iTween.ScaleFrom(Title,iTween.Hash("x",1.25f,"y",1.25f,"time",1f));
		Ball.SetActive(true);
		Ball.transform.localScale = new Vector3(4,4,1);
		Ball.GetComponent<tk2dSprite> ().spriteId = Ball.GetComponent<tk2dSprite> ().GetSpriteIdByName ("ball");
		Ball.transform.position = new Vector3 (0.49f*pingmuindex, -0.84f, -3);
		iTween.MoveFrom(Ball,iTween.Hash("x",-5.66f*pingmuindex,"y",4.42f,"time",1f));
	}
}
