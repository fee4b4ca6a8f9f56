/*
 * Moves the shuttle through a Rigidbody2D. Serve adds a launch force after a short delay. Trigger
 * contacts bounce it off walls, the net and the ceiling, or let a swinging racket send it back. A
 * slow floor contact ends the rally and raises GameEventManager's game over once per match; the
 * GameOver handler then awards the point by which side the shuttle lies on. While airborne, Update
 * turns the shuttle to face its velocity; after landing, it pins it to the floor and bleeds off
 * horizontal speed.
 */
using UnityEngine;
using System.Collections;

public class BallMove : MonoSingleton<BallMove>
{
	public float HitVelocityX;
	public float HitVelocityY;
	public GameObject FloorHeight;
	/// <summary>
	/// Entries 0 and 2 bound the random force of a high return; entry 1 is the fixed force of a low
	/// return.
	/// </summary>
	public Vector2[] HitVelocity = new Vector2 [3];
	public ParticleSystem[] ParticleSys = new ParticleSystem[1];
	public GameObject Net;
	public float turnSpeed;
	private bool HitFloor;
	/// <summary>
	/// Set by Serve and Start, and cleared by Update once the shuttle passes x -1.5. The player's
	/// racket ignores the shuttle while it is set.
	/// </summary>
	private bool IsServe;
	/// <summary>
	/// Static. It is set after each computer return and cleared by AutoControl.UpHitComplete2, so
	/// one swing pushes the shuttle at most once.
	/// </summary>
	private static bool IsAccelerate;
	/// <summary>
	/// Static guard so a landing raises game over only once, until GameStart or Start clears it.
	/// </summary>
	static bool Count;
	void GameStart()
	{
		Count = false;
	}

	void GameOver()
	{
		StartCoroutine(ScoreAdd());
	}


	public void SetHitFloor(bool check)
	{
		HitFloor = check;
	}

	public void SetAccelerate(bool check)
	{
		IsAccelerate = check;
	}


	public void Serve()
	{
		IsServe = true;
		StartCoroutine("ServeBall");
	}

	public float getheight()
	{
		return transform.position.y;
	}

	IEnumerator ServeBall()
	{
		
		yield return new WaitForSeconds(0.1f);
		// The force is skipped if the shuttle landed during the wait.
		ParticleSys[0].enableEmission = true;
		if(!HitFloor)
		GetComponent<Rigidbody2D>().AddForce (new Vector2(HitVelocityX,HitVelocityY));

	}



	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.CompareTag ("Wall")) {
			var r=GetComponent<Rigidbody2D>().velocity;
			// Reverse and keep a tenth: vx 5 becomes -0.5, so the shuttle falls close to the wall
			// or net.
			r.x=r.x*(-0.1f);
			GetComponent<Rigidbody2D>().velocity = r;
		}
		else	if (coll.gameObject.CompareTag ("Net")) {
			iTween.ShakePosition(Net,new Vector3(0,0.05f,0),0.5f);
			var r=GetComponent<Rigidbody2D>().velocity;
			r.x=r.x*(-0.1f);
			GetComponent<Rigidbody2D>().velocity = r;
		}

		if(coll.gameObject.CompareTag ("UpWall")) {
			var r=GetComponent<Rigidbody2D>().velocity;
			// The ceiling flips vertical speed at full strength.
			r.y=r.y*(-1f);
			GetComponent<Rigidbody2D>().velocity = r;
		}

		if (coll.gameObject.CompareTag ("Battledore")&&!IsServe&!RightPlayerControl._instance.getServe&&RightPlayerControl._instance.getHitting) {
			Debug.Log("UpHit");
			// High return: both components are made positive, so the shuttle heads right and up.
			// Extra force is added only while vx is under 300.
			if ((transform.position.y >= -1.6)) {
				Debug.Log("UpHit");
				var r=GetComponent<Rigidbody2D>().velocity;
				if(r.x<0)
				{
					r.x=r.x*(-1);
				}
				if(r.y<0)
				{
					r.y=r.y*(-1);
				}
				GetComponent<Rigidbody2D>().velocity = r;
				if(r.x<300)
				GetComponent<Rigidbody2D>().AddForce (new Vector2(Random.Range(HitVelocity[0].x,HitVelocity[2].x),Random.Range(HitVelocity[0].y,HitVelocity[2].y)));
			} else {
				// Low return: leftward speed is turned right at half strength (vx -4 becomes 2),
				// and the fixed low force is added only while the shuttle is falling.
				Debug.Log("DownHit");
				var r=GetComponent<Rigidbody2D>().velocity;
				if(r.x<0)
				{
					r.x=r.x*(-0.5f);
				}
				GetComponent<Rigidbody2D>().velocity = r;
				if(r.y<0)
				GetComponent<Rigidbody2D>().AddForce (new Vector2(HitVelocity[1].x, HitVelocity[1].y));
			}
		}
		// Computer's racket, mirrored to send the shuttle left. Levels above 5 use a random force;
		// lower levels use a fixed (-170, 100).
		if (coll.gameObject.CompareTag ("Battledore1")&&!IsAccelerate&&AutoControl.Instance.getHitting) {
			if ((transform.position.y >= -1.6)) {
				var r=GetComponent<Rigidbody2D>().velocity;
				if(r.x>0)
				{
					r.x=r.x*(-1);
				}
				if(r.y<0)
				{
					r.y=r.y*(-1);
				}
				GetComponent<Rigidbody2D>().velocity = r;
				if(r.x>-300)
				{
					if(pref2._instance.chosennum>5)
					{
					GetComponent<Rigidbody2D>().AddForce (new Vector2(Random.Range(-HitVelocity[2].x,-HitVelocity[0].x), Random.Range(HitVelocity[0].y,HitVelocity[2].y)));
					}
					else
					{
						GetComponent<Rigidbody2D>().AddForce (new Vector2(-170,100));
					}
				}
			}
			// The two height tests exclude each other, so each contact gives one return.
			// IsAccelerate then blocks further pushes until the swing ends.
			if ((transform.position.y < -1.6)) {
				var r=GetComponent<Rigidbody2D>().velocity;
				if(r.x>0)
				{
					r.x=r.x*(-1);
				}
				GetComponent<Rigidbody2D>().velocity = r;
				GetComponent<Rigidbody2D>().AddForce (new Vector2(-HitVelocity[1].x, HitVelocity[1].y));
			}
			IsAccelerate = true;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if ((coll.gameObject.CompareTag ("Floor"))) {
			// A fast landing (vy below -6) bounces at 30%: vy -10 becomes 3. A slower contact
			// counts as the landing.
			if(GetComponent<Rigidbody2D>().velocity.y<-6)
			{
				var r=GetComponent<Rigidbody2D>().velocity;
				r.y=r.y*(-0.30f);
				GetComponent<Rigidbody2D>().velocity = r;
			}
			else
			{
				// The landing sound plays only on the first landing, and only if sound is on.
				if(!HitFloor)
				if(MusicControl._instance.getSound)
				GetComponent<AudioSource>().Play();
				ParticleSys[0].enableEmission = false;
				HitFloor = true;
				if(!Count)
				{
				GameEventManager.TriggerGameOver ();
				Count = true;
				}
			}
		}
	}

	IEnumerator ScoreAdd()
	{
		Debug.Log ("end");
		// A landing right of x -0.1 awards ScoreAdd(1), otherwise ScoreAdd(2).
		if (transform.position.x > -0.1f) {
			ScoreManager._instance.ScoreAdd (1);
		} else {
			ScoreManager._instance.ScoreAdd (2);	
		}
		yield return new WaitForSeconds(0f);
		Debug.Log ("begin");
	}


	void OnEnable()
	{GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
	}

	void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;}
	void Start () {
		IsAccelerate = false;
		IsServe = true;
		HitFloor = false;
		ParticleSys[0].enableEmission = false;
		Count =false;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x > -1.5)
		{
			IsServe =false;
		}
		// Velocity angle in degrees. While airborne, the rotation eases toward it at a rate of
		// turnSpeed per second.
		float angle = Mathf.Atan2 (GetComponent<Rigidbody2D>().velocity.y, GetComponent<Rigidbody2D>().velocity.x ) * Mathf.Rad2Deg;
		if(!HitFloor)
		transform.rotation  = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0, 0, angle), turnSpeed * Time.deltaTime);
		if(HitFloor)
		{
			Vector3 ball = transform.position;
			// After landing, the shuttle is held 0.2 above FloorHeight, and vx moves 0.05 toward
			// zero each frame: 0.12 becomes 0.07, then 0.02, then stays inside the ±0.05 band.
			ball.y =FloorHeight.transform.position .y +0.2f;
			transform.position = ball;
			if(GetComponent<Rigidbody2D>().velocity.x > 0.05f)
			{
				var r=GetComponent<Rigidbody2D>().velocity;
				r.x=r.x-0.05f;
				GetComponent<Rigidbody2D>().velocity = r;
			}

			if(GetComponent<Rigidbody2D>().velocity.x < -0.05f)
			{
				var r=GetComponent<Rigidbody2D>().velocity;
				r.x=r.x+0.05f;
				GetComponent<Rigidbody2D>().velocity = r;
			}
		}
		// The trail stops whenever play is not in condition 4.
		if(BeiginButton._instance.condition != 4)
		{
			ParticleSys[0].enableEmission = false;
		}
	}
}
