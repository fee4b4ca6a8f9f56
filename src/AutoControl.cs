/*
 * Drives the computer-controlled right-side player during play. While BeiginButton's condition is
 * 4, Update walks it to a ready spot, follows the shuttle, and starts swings whose reach and
 * frequency depend on pref2's chosennum. Swings run on flags: an up swing sets Hitting and
 * UpDownJudge and turns Hand1 with iTween, a low swing clears UpDownJudge and spins Hand2, and the
 * tween callbacks clear the flags again. BallMove reads Hitting through getHitting to decide
 * whether this racket returns the shuttle, and UpHitComplete2 re-arms BallMove's
 * one-push-per-swing guard. GameStart, hooked in OnEnable, resets the flags and sets MoveSpeed for
 * each match.
 */
using UnityEngine;
using System.Collections;

public class AutoControl : MonoSingleton<AutoControl>
{
	private float m_fScreenWidth ;  
	private float m_fScreenHeight;  
	private float m_fScaleWidth  ;  
	private float m_fScaleHeight ;  
	/// <summary>
	/// Set to 2*0.5925 = 1.185 in Awake and multiplied into x positions and thresholds; where both
	/// sides of a comparison carry it, it cancels out.
	/// </summary>
	private float pingmuindex;
	public float MoveSpeed;
	public float JumpHeight;
	public GameObject Shadow;
	public GameObject Hand1;
	public GameObject Hand2;
	public GameObject Stickman;
	public GameObject Badminton;
	public Vector3 StartRotation;
	public Vector3 EndRotation;
	public Vector3 StartRotation2;
	public float turnSpeed;
	/// <summary>
	/// True from the start of a swing until its completion callback; BallMove only returns the
	/// shuttle off this player's racket while it is set.
	/// </summary>
	private bool Hitting;
	/// <summary>
	/// True for an up swing of Hand1, false for a low swing of Hand2; it selects which tween Update
	/// starts and whether UpHitComplete2 snaps the hands back to rest.
	/// </summary>
	private bool UpDownJudge;
	/// <summary>
	/// Keeps the low-swing tween from being started again on later frames of the same swing.
	/// </summary>
	private bool DownHitting;
	private bool touchingWall;
	private bool touchingNet;
	/// <summary>
	/// Blocks a second jump tween until JumpComplete runs.
	/// </summary>
	private bool IsJump;
	private float PosY;
	private tk2dSpriteAnimator RightAnim;
	/// <summary>
	/// While true, Update first walks the player into the ready band; it is cleared once the band
	/// is reached.
	/// </summary>
	private bool Prepare;

	void Awake()
	{
		pingmuindex = 2*0.5925f;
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
	void Start () {
		Prepare = true;
		PosY = -2.33f;
		IsJump = false;
		RightAnim = this.GetComponent<tk2dSpriteAnimator>();
		Shadow.SetActive(true);
		Hitting = false;
		UpDownJudge = true;
		touchingWall = false;
		touchingNet = false;
	}

	void GameStart()
	{
		// Faster on higher levels: chosennum 4 gives 1.8 + 0.6 = 2.4 units per second. Start does
		// not set it, so the inspector value holds until the first GameStart.
		MoveSpeed = 1.8f+0.15f*pref2._instance.chosennum;
		IsJump = false;
		Shadow.SetActive(true);
		Hitting = false;
		UpDownJudge = true;
		touchingWall = false;
		touchingNet = false;
		Prepare = true;
		DownHitting = false;
	}

	void GameOver()
	{

	}

	public bool getHitting
	{
		get{ return Hitting;}
		set{ Hitting = value;}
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
		// Hand1 goes back to rest over 0.3 s, but Hitting is cleared at once, which ends the
		// window in which the shuttle can be returned.
		iTween.RotateTo(Hand1, iTween.Hash("rotation", StartRotation,"time",0.3f, "oncomplete","UpHitComplete2","onCompleteTarget",gameObject));
		Hitting = false;

	}

	void UpHitComplete2()
	{
		// Re-arms BallMove's guard so the next swing can push the shuttle again. This also runs at
		// the start of the low swing, where UpDownJudge is false and the hands are not snapped.
		BallMove.Instance.SetAccelerate( false);
		if(UpDownJudge)
		{
		Hand1.transform.rotation = Quaternion.Euler(StartRotation.x,StartRotation.y,StartRotation.z);
		Hand2.transform.rotation = Quaternion.Euler(0,180,15);
		}
	}

	void JumpComplete()
	{
		// Drops Stickman back to PosY over 0.4 s and shows the shadow again.
		iTween.MoveTo(Stickman, iTween.Hash("y", PosY,"time",0.4f, "easetype","easeOutCubic"));
		IsJump = false;
		Shadow.SetActive(true);
	}

	/// <summary>
	/// The flags are set before the zero-second wait, so the low swing starts on the frame of the
	/// sound and no other swing starts in between.
	/// </summary>
	IEnumerator DownHitBeigin()
	{
		Hit._instance.HitSound ();
		Hitting = true;
		UpDownJudge = false;
		yield return new WaitForSeconds(0f);
	}

	void DownHitComplete()
	{
		Hitting = false;
		DownHitting = false;
	}

	void Update () {
		// Nothing moves outside play (condition 4).
		if(BeiginButton._instance.condition == 4)
		{
		if(Prepare)
		{
		// The ready band is 2.25*1.185 ≈ 2.67 to 2.35*1.185 ≈ 2.78. Right of it the player runs
		// left, left of it the player runs right, and inside it Prepare ends.
		if(transform.position.x >2.35*pingmuindex)
		{
			GoForeward();
			if(!touchingNet)
			transform.Translate(Vector3.left * Time.deltaTime*MoveSpeed);
		}
		else if(transform.position.x < 2.25*pingmuindex)
		{
				GoBackward();	
				if(!touchingWall)
				transform.Translate(Vector3.right * Time.deltaTime*MoveSpeed);
		}
		else
		{
			Prepare = false;
		}
		}
		// Chase only once the shuttle is past x = 2.3 - 0.1*chosennum (the scale cancels);
		// chosennum 3 gives x > 2.0. Move left when the shuttle is no more than 0.65*1.185 to the
		// right and no more than 0.65 below the player.
		if(Badminton.transform.position.x*pingmuindex > 2.3f*pingmuindex - pref2._instance.chosennum*0.1f*pingmuindex)
		{
			if(transform.position.x *pingmuindex- Badminton.transform.position.x*pingmuindex>-0.65f*pingmuindex)
			{
				if(transform.position.y - Badminton.transform.position.y <0.65f)
				{
					GoForeward();
					if(!touchingNet)
					transform.Translate(Vector3.left * Time.deltaTime*MoveSpeed);
				}
			}
		}
		// Same side test; move right when the shuttle is more than 0.65*1.185 to the right and
		// less than 0.45 below the player.
		if(Badminton.transform.position.x*pingmuindex > 2.3f*pingmuindex - pref2._instance.chosennum*0.1f*pingmuindex)
		{
			if(transform.position.x *pingmuindex- Badminton.transform.position.x*pingmuindex<-0.65f*pingmuindex)
			{
				if(transform.position.y - Badminton.transform.position.y< 0.45f)
				{
					GoBackward();
					if(!touchingWall)
					transform.Translate(Vector3.right * Time.deltaTime*MoveSpeed);
				}
			}
		}
		if(!Prepare)
		{
		// Idle pose when the shuttle is outside the chase area or well below the player.
		if(Badminton.transform.position.x <=(2.3f - (pref2._instance.chosennum*0.1f)) || (transform.position.y - Badminton.transform.position.y > 0.45f))
		{
		RightAnim.Stop();
		transform.GetComponent<tk2dSprite>().SetSprite("Right0");
		}
		}
		
		// Up swing from level 2 on: the shuttle must be right of x 0.5, between about 0.89 left
		// and 2.37 right of the player, and at a height between -1.2 and -0.4.
		if((pref2._instance.chosennum>1))
		{
			if(!Hitting)
			{
		if(Badminton.transform.position.x*pingmuindex >0.5f*pingmuindex)
		if(transform.position.x *pingmuindex- Badminton.transform.position.x*pingmuindex >-2f*pingmuindex)
		if(transform.position.x*pingmuindex - Badminton.transform.position.x*pingmuindex <0.75f*pingmuindex)
		{
			if(Badminton.transform.position.y <(-0.4))
			{
				if(Badminton.transform.position.y >(-1.2))
				{
				Hit._instance.HitSound ();
				Hitting = true;
				UpDownJudge = true;

				}
			}
		}
			}
		}
		// Re-issued every frame while the up swing lasts; the tween ends in UpHitComplete.
		if(Hitting)
		{
		if(UpDownJudge)
		{
		iTween.RotateTo(Hand1, iTween.Hash("rotation", EndRotation,"time",0.35f, "oncomplete","UpHitComplete","onCompleteTarget",gameObject,"easetype","linear"));

		}
		}

		// Jump swing from level 4 on, tried on a random frame. Random.Range(0,100) returns 0 to
		// 99, so chosennum 6 gives a 3-in-100 chance per frame. It takes a higher shuttle (y -0.4
		// to 0.2) within a narrower, unscaled reach.
		if(pref2._instance.chosennum>3)
		if(Random.Range(0,100)< pref2._instance.chosennum-3)
		{
			if(!Hitting)
			{
		if(Badminton.transform.position.x >0.5f)
		if(transform.position.x - Badminton.transform.position.x > (-1f))
		if(transform.position.x- Badminton.transform.position.x <0.75f)
		{
			if(Badminton.transform.position.y > (-0.4))
			{
				if(Badminton.transform.position.y < (0.2))
				{
					if (!IsJump) {
						Shadow.SetActive (false);
						IsJump = true;
						iTween.MoveTo(Stickman, iTween.Hash("y", PosY+JumpHeight,"time",0.4f, "oncomplete","JumpComplete","onCompleteTarget",gameObject, "easetype","easeOutCubic"));
					}
					Hit._instance.HitSound ();
					Hitting = true;
					UpDownJudge = true;
				}
			}
		}
			}
		}
		if(Hitting)
		{
		if(UpDownJudge)
		{
		iTween.RotateTo(Hand1, iTween.Hash("rotation", EndRotation,"time",0.35f, "oncomplete","UpHitComplete","onCompleteTarget",gameObject,"easetype","linear"));
		}
		}

		// Low swing from level 1 on, for a shuttle between y -2.7 and -1.8 and between 1.5 left
		// and 1.8 right of the player, unscaled.
		if((pref2._instance.chosennum>0))
		{
			if(Badminton.transform.position.x>0.5f)
			{
				if(!Hitting)
				{
		if(transform.position.x- Badminton.transform.position.x > -1.5f)
		if(transform.position.x- Badminton.transform.position.x <1.8f)
		{
			if(Badminton.transform.position.y < -1.8f)
			{
				if(Badminton.transform.position.y > -2.7f)
				{
				StartCoroutine("DownHitBeigin");
				}
			}
		}
				}
			}
		}
		if(Hitting)
		if(!UpDownJudge)
		if(!DownHitting)
		{
		// The low swing tween starts once; Hitting stays set until it completes, so the racket
		// returns the shuttle during the whole swing.
		iTween.RotateBy(Hand2, iTween.Hash("z", 1f,"time",1.2f, "onstart","UpHitComplete2","onStartTarget",gameObject, "oncomplete","DownHitComplete","onCompleteTarget",gameObject));
		DownHitting = true;
		}
		}
	}
}
