/*
 * Builds the badminton "start" scene: the camera, the title menu, a fade overlay, the match
 * controls grouped under five anchors, the court colliders, the shuttle, both players, the score
 * display and the begin screen. Make places each object at a position local to its parent. Sprite
 * adds a tk2d sprite, Button adds z -3 and a BoxCollider, and Item adds a tk2dUIItem. Many objects
 * are made in one part and then handed to components in a later part, such as the anchors, the
 * share and feedback buttons and the overlay ball, so the order of the parts matters. FloorRest is
 * a nested component that damps the shuttle after a floor contact.
 */
using UnityEngine;

namespace Host.Scenes
{
	// Scene "start" in badminton mode: title menu, level choice and the match, with placeholder art.
	public static class BadmintonScene
	{
		public static void Build()
		{
			var cam = Make("Camera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dCamera>();
			cam.AddComponent<CameraController>();
			Make("Pref2").AddComponent<pref2>();
			Make("GameEventManager").AddComponent<GameEventManager>();

			// Title menu: badminton, BF and TCS buttons.
			var btns = Make("Btns", null, 0, -0.5f);
			// The menu's three Items sit under Btns at x -2, 0 and 2. Each uses its object name as
			// its sprite name, and Btns itself sits at y -0.5.
			var menu = Make("ButtonCtrl").AddComponent<ButtonCtrl>();
			menu.btns = btns;
			menu.StartYumaoqiuBtn = Item("BadmintonBtn", btns, -2);
			menu.StartBafenyinfuBtn = Item("BFBtn", btns, 0);
			menu.StartTanchisheBtn = Item("TCSBtn", btns, 2);

			var fade = Make("Fade", null, 0, 0, -5);
			// The fade is white with alpha 0, so it starts fully transparent. It also carries a 3D
			// BoxCollider.
			fade.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
			fade.AddComponent<BoxCollider>();
			fade.AddComponent<Fade>();

			// Match controls, shown by BeiginButton through the five anchors.
			var anchors = new GameObject[5];
			// All five anchors sit at the origin. Anchor0 holds both side arrows, Anchor1 the up
			// arrow, Anchor2 the hit button, Anchor3 pause and Anchor4 Music2, and this is the
			// order that bb.Anchor keeps.
			for (int i = 0; i < 5; i++) anchors[i] = Make("Anchor" + i);
			Button("LeftArrow", anchors[0], -4.8f, -2.8f, "LeftArrow").AddComponent<LeftArrow>();
			Button("RightArrow", anchors[0], -3.4f, -2.8f, "RightArrow").AddComponent<RightArrow>();
			Button("UpArrow", anchors[1], 3.4f, -2.8f, "UpArrow").AddComponent<UpArrow>();
			var hit = Button("Hit", anchors[2], 4.8f, -2.8f, "Hit");
			// Sound lengths are given in seconds, so the 0.3 s hit clip has 13230 samples.
			Sound(hit, "hit", 0.3f, false);
			hit.AddComponent<Hit>();
			var pauseBtn = Button("Pause", anchors[3], -5.2f, 2.9f, "Pause");
			var music2 = Button("Music2", anchors[4], 5.2f, 2.9f, "SoundOff");
			Sound(music2, "game_music", 30, true);

			var music = Button("Music", null, 5.2f, -2.8f, "SoundOff");
			Sound(music, "menu_music", 30, true);
			var mc = music.AddComponent<MusicControl>();
			// The two music buttons are cross-wired. MusicControl gets Music2's sprite, while
			// Music2 gets its own sprite as SoundButton and the Music sprite as SoundButton2.
			mc.SoundButton2 = music2.GetComponent<tk2dSprite>();
			var m2 = music2.AddComponent<Music2>();
			m2.SoundButton = music2.GetComponent<tk2dSprite>();
			m2.SoundButton2 = music.GetComponent<tk2dSprite>();

			var share = Button("Share", null, -5.2f, -1.6f, "share");
			Sound(share, "tap", 0.2f, false);
			share.AddComponent<Share>();
			var feedback = Button("Feedback", null, -5.2f, -2.8f, "feedback");
			feedback.AddComponent<Feedback>();

			// Court: colliders that the host's trigger/collide commands name.
			Wall("Wall", "Wall", -5.6f, 0);
			Wall("RightWall", "Wall", 5.6f, 0);
			Wall("UpWall", "UpWall", 0, 3.4f);
			var floor = Wall("Floor", "Floor", 0, -2.7f);
			var net = Wall("Net", "Net", 0, -1.9f);

			// The shuttle.
			var shuttle = Sprite("Shuttle", null, -1.9f, -1.43f, -1, "Shuttle");
			var body = shuttle.AddComponent<Rigidbody2D>();
			body.gravityScale = 0.7f;
			// The body starts kinematic, with gravityScale 0.7 set ready for use.
			body.isKinematic = true;
			shuttle.AddComponent<BoxCollider2D>();
			Sound(shuttle, "floor", 0.3f, false);
			var ball = shuttle.AddComponent<BallMove>();
			ball.HitVelocityX = 175;
			ball.HitVelocityY = 200;
			ball.HitVelocity = new[] { new Vector2(0, 0), new Vector2(25, 550), new Vector2(50, 50) };
			ball.ParticleSys = new[] { Make("Trail", shuttle).AddComponent<ParticleSystem>() };
			// FloorHeight and Net are given the Floor and Net objects returned by Wall.
			ball.FloorHeight = floor;
			ball.Net = net;
			ball.turnSpeed = 10;
			shuttle.AddComponent<FloorRest>();

			// The player (left) and the opponent (right).
			var l = Man("Left", -2.3f * 1.185f, "Battledore");
			var left = l[0];
			// Only the left man is turned 180° about Y, and all of its rotation vectors below keep
			// that 180 on Y, while the right man's use 0.
			left.transform.rotation = Quaternion.Euler(0, 180, 0);
			var p = left.AddComponent<RightPlayerControl>();
			p.MoveSpeed = 3;
			p.JumpHeight = 1.2f;
			p.Shadow = l[1];
			p.Stickman = l[2];
			p.Hand1 = l[3];
			p.Hand2 = l[4];
			p.Badminton = shuttle;
			// Only the left player gets a ServePoint, at local (0.4, 0.9) under the man, together
			// with a ServeRotation.
			p.ServePoint = Make("ServePoint", left, 0.4f, 0.9f);
			p.StartRotation = new Vector3(0, 180, 30);
			p.EndRotation = new Vector3(0, 180, -100);
			p.ServeRotation = new Vector3(0, 180, 60);
			p.StartRotation2 = new Vector3(0, 180, 15);
			// Only the left racket gets a HoldBattledore, which points at the racket's own sprite.
			l[5].AddComponent<HoldBattledore>().Battledore = l[5].GetComponent<tk2dSprite>();

			// The rackets differ only in their tag, "Battledore" on the left and "Battledore1" on
			// the right, and both show the "Battledore" sprite.
			var r = Man("Right", 2.3f * 1.185f, "Battledore1");
			var right = r[0];
			var a = right.AddComponent<AutoControl>();
			a.MoveSpeed = 1.95f;
			a.JumpHeight = 1.2f;
			a.Shadow = r[1];
			a.Stickman = r[2];
			a.Hand1 = r[3];
			a.Hand2 = r[4];
			a.Badminton = shuttle;
			a.StartRotation = new Vector3(0, 0, 30);
			a.EndRotation = new Vector3(0, 0, -100);
			a.StartRotation2 = new Vector3(0, 0, 15);
			a.turnSpeed = 10;

			// Score display.
			var score = Sprite("Score", null, 0, 2.8f, -1, "Num-");
			var sm = Make("ScoreManager").AddComponent<ScoreManager>();
			Sound(sm.gameObject, "cheer", 2, false);
			sm.Score = score.GetComponent<tk2dSprite>();
			// The win screen turns the two digits into its "win2" and "win3" sprites: the NextRound and MoreGame buttons.
			var next = Button("PlayerScore", score, -0.35f, 0, "Num0");
			next.AddComponent<NextRound>();
			sm.PlayerScore = next.GetComponent<tk2dSprite>();
			var more = Button("ComputerScore", score, 0.35f, 0, "Num0");
			more.AddComponent<MoreGame>();
			sm.ComputerScore = more.GetComponent<tk2dSprite>();
			sm.PauseButton = pauseBtn;
			sm.ParticleSys = new ParticleSystem[3];
			// The three confetti systems are children of Score, so they move with it.
			for (int i = 0; i < 3; i++) sm.ParticleSys[i] = Make("Confetti" + i, score).AddComponent<ParticleSystem>();

			// Title, backgrounds and the overlay ball.
			var overlay = Sprite("Ball", null, 0, 0, -2, "ball");
			var begin = Button("Begin", null, 0, 0, "Begin");
			var bb = begin.AddComponent<BeiginButton>();
			Sound(begin, "tap", 0.2f, false);
			bb.BeginBG = Sprite("BeginBG", null, 0, 0, 2, "BeginBg");
			bb.Title = Sprite("Title", null, 0, 1.65f, -3, "Title");
			bb.Ball = overlay;
			bb.LeftMan = left;
			bb.RightMan = right;
			bb.ChooseBG = Sprite("ChooseBG", null, 0, 0, 1, "ChooseBg");
			bb.RightLight = Sprite("RightLight", null, 2.7f, -1, 0, "light");
			bb.Score = score;
			bb.Anchor = anchors;
			bb.Key = Sprite("Key", null, 0, -2.8f, -1, "Key");
			// The clip lengths are win 2 s, lose 2 s and tap 0.2 s (8820 samples), in the index
			// order that bb.music keeps.
			bb.music = new[] { Clip("win", 2), Clip("lose", 2), Clip("tap", 0.2f) };
			bb.share = share;
			bb.feedback = feedback;

			var pause = pauseBtn.AddComponent<PauseControl>();
			pause.Ball = overlay;
			// PauseControl is given the Begin, Music, Feedback and Pause buttons, in that order.
			pause.Button = new[] { begin, music, feedback, pauseBtn };
		}

		// Stands in for the floor's collision response and friction, which the engine stand-in lacks: after a
		// Floor contact (BallMove's handler runs first) the shuttle stops falling and sliding until lifted.
		class FloorRest : MonoBehaviour
		{
			/// <summary>
			/// This flag is true after a contact with an object tagged Floor.
			/// </summary>
			bool resting;
			/// <summary>
			/// Every collision overwrites the flag, so a later contact with anything other than the
			/// floor clears it.
			/// </summary>
			void OnCollisionEnter2D(Collision2D c) { resting = c.gameObject.CompareTag("Floor"); }
			void FixedUpdate()
			{
				var body = GetComponent<Rigidbody2D>();
				// Any upward speed ends the rest, so a hit that lifts the shuttle frees it. While
				// the shuttle rests, y is zeroed and x moves toward zero by at most 10·deltaTime
				// per step without passing it. With vx 0.3 and deltaTime 0.02, the step is at most
				// 0.2, so vx becomes 0.1 and then 0. This component needs a Rigidbody2D on the
				// same object.
				if (body.velocity.y > 0) resting = false;
				else if (resting) body.velocity = new Vector2(body.velocity.x - Mathf.Clamp(body.velocity.x, -10 * Time.deltaTime, 10 * Time.deltaTime), 0);
			}
		}

		static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			// The position is set after parenting, so x, y and z are relative to the parent.
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		static GameObject Sprite(string name, GameObject parent, float x, float y, float z, string sprite)
		{
			var go = Make(name, parent, x, y, z);
			go.AddComponent<tk2dSprite>().SetSprite(sprite);
			return go;
		}

		static GameObject Button(string name, GameObject parent, float x, float y, string sprite)
		{
			// Every button sits at z -3 and carries a 3D BoxCollider, even when the object also
			// has 2D colliders.
			var go = Sprite(name, parent, x, y, -3, sprite);
			go.AddComponent<BoxCollider>();
			return go;
		}

		static tk2dUIItem Item(string name, GameObject parent, float x)
		{
			// The item's sprite name is its object name, and it sits at y 0 within the parent.
			return Button(name, parent, x, 0, name).AddComponent<tk2dUIItem>();
		}

		static GameObject Wall(string name, string tag, float x, float y)
		{
			var go = Make(name, null, x, y);
			go.tag = tag;
			go.AddComponent<BoxCollider2D>();
			return go;
		}

		// Side + "Man", "Shadow", "Stickman", "Hand1", "Hand2" (holds the racket), "Racket".
		static GameObject[] Man(string side, float x, string racketTag)
		{
			// The chain runs Man > Stickman > Hand1 > Hand2 > Racket, with Shadow a direct child
			// of Man. Man starts on sprite "Right0" at y -1.5.
			var man = Sprite(side + "Man", null, x, -1.5f, -1, "Right0");
			man.AddComponent<tk2dSpriteAnimator>();
			man.AddComponent<BoxCollider2D>();
			var shadow = Sprite(side + "Shadow", man, 0, -0.35f, 0.1f, "Shadow");
			var stick = Make(side + "Stickman", man);
			var hand1 = Make(side + "Hand1", stick, 0.2f, 0.3f);
			var hand2 = Make(side + "Hand2", hand1);
			var racket = Sprite(side + "Racket", hand2, 0, 0.4f, 0, "Battledore");
			racket.tag = racketTag;
			racket.AddComponent<BoxCollider2D>();
			return new[] { man, shadow, stick, hand1, hand2, racket };
		}

		static AudioClip Clip(string name, float seconds)
		{
			// The sample count is seconds × 44100, truncated, so 0.2 s gives 8820.
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		static void Sound(GameObject go, string clip, float seconds, bool loop)
		{
			var src = go.AddComponent<AudioSource>();
			src.clip = Clip(clip, seconds);
			src.loop = loop;
			// No source plays on its own at start, and only the music sources loop.
			src.playOnAwake = false;
		}
	}
}
