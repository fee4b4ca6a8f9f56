/*
 * Runs the badminton game of scene "start" through TestBase's Do commands (tap, wait, press,
 * release, trigger, collide, key) and single Driver.Frame steps. Results are read from the
 * singletons BeiginButton._instance, RightPlayerControl._instance, AutoControl.Instance and
 * pref2._instance, from sprite names, and from the shuttle's Rigidbody2D. BeiginButton's condition
 * walks 1 (title), 2 (level choice), 3 (players shown), 4 (match) and 5 (game over). StartMatch
 * and Place put a test into a known rally state before it acts.
 */
using System.Reflection;
using Host;
using TapTap.TapAd;
using UnityEngine;
using Xunit;

// Scene "start" in badminton mode: one test per job, then the rules they rest on.
public class BadmintonTests : TestBase
{
	/// <summary>
	/// The button visibility flag is cleared and sound is turned on before the scene loads, so
	/// Start sees the same static state in every test.
	/// </summary>
	public BadmintonTests()
	{
		typeof(ButtonCtrl).GetField("isShowBtns", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		MusicControl.SoundOn = true;
		Load("start");
	}

	static GameObject Go(string name) { return Commands.Find(name); }
	static string SpriteOf(string name) { return Go(name).GetComponent<tk2dSprite>().CurrentSprite.name; }
	static Rigidbody2D Body { get { return Go("Shuttle").GetComponent<Rigidbody2D>(); } }
	static int Condition { get { return BeiginButton._instance.condition; } }
	/// <summary>
	/// Reads the two digit sprites, for example "Num1-Num0" after the player's first point.
	/// </summary>
	static string Score { get { return SpriteOf("PlayerScore") + "-" + SpriteOf("ComputerScore"); } }

	/// <summary>
	/// Tap and wait (1 to 2), tap (2 to 3), then tap and wait (3 to 4); each step after a wait
	/// needs the 0.3 s transition to finish.
	/// </summary>
	void StartMatch()
	{
		Do("tap Begin"); Do("wait 0.3"); Do("tap Begin"); Do("tap Begin"); Do("wait 0.3");
	}

	// While serving the shuttle sits at the serve point (x -1.9), so a contact scores for the computer.
	void ComputerPoint() { Do("collide Shuttle Floor"); Do("wait 0.6"); }

	/// <summary>
	/// The serve flies for 1.2 s into the far court, where a floor contact scores for the player.
	/// </summary>
	void PlayerPoint() { Do("tap Hit"); Do("wait 1.2"); Do("collide Shuttle Floor"); Do("wait 0.6"); }

	// Serves, then puts the shuttle in flight at (x, y) with velocity (vx, vy); still = held in place.
	void Place(float x, float y, float vx, float vy, bool still = false)
	{
		// A shuttle still held for the serve is served first, so the position set next is not
		// pulled back to the serve point.
		if (RightPlayerControl._instance.getServe) { Do("tap Hit"); Do("wait 0.3"); }
		Go("Shuttle").transform.position = new Vector3(x, y, -1);
		// A kinematic body ignores gravity and velocity, which holds the shuttle where it was
		// placed.
		Body.isKinematic = still;
		Body.velocity = new Vector2(vx, vy);
	}

	[Fact]
	public void TitleButtonsOpenLevelChoiceAndOtherGames()
	{
		// The other-game buttons appear only after the menu's half-second check.
		Do("wait 0.5");
		Assert.True(Go("BFBtn").activeSelf);
		Do("tap BadmintonBtn"); Do("wait 0.3");
		Assert.Equal(2, Condition);
		Assert.False(Go("Btns").activeSelf);
		Load("start");
		Do("tap BFBtn");
		Assert.Equal("BFUI", Application.loadedLevelName);
		Load("start");
		Do("tap TCSBtn");
		Assert.Equal("TCSGame", Application.loadedLevelName);
	}

	[Fact]
	public void MenuFlowFromTitleToMatchAndBackAfterLoss()
	{
		Assert.Equal(1, Condition);
		Do("tap Begin");
		// The fade starts at once, but the condition changes only after the 0.3 s wait.
		Assert.True(Go("Fade").GetComponent<BoxCollider>().enabled);
		Do("wait 0.3");
		Assert.Equal(2, Condition);
		Do("tap Begin");
		Assert.Equal(3, Condition);
		Assert.True(Go("RightMan").activeSelf);
		Do("tap Begin"); Do("wait 0.3");
		Assert.Equal(4, Condition);
		Assert.Equal("Num0-Num0", Score);
		Assert.True(RightPlayerControl._instance.getServe);
		// Seven computer points end the match in condition 5 and save one loss.
		for (int i = 0; i < 7; i++) ComputerPoint();
		Assert.Equal(5, Condition);
		Assert.Equal("GameOver", SpriteOf("Title"));
		Assert.Equal(1, PlayerPrefs.GetInt("losses"));
		Do("wait 0.5");
		// The music source must have advanced more than 0.4 s of its 0.5 s wait, so it plays on
		// the game-over screen.
		Assert.True(Go("Music").GetComponent<AudioSource>().time > 0.4f);
		Do("tap Begin"); Do("wait 0.3");
		Assert.Equal(2, Condition);
	}

	[Fact]
	public void PlayerWalksJumpsServesAndSwings()
	{
		StartMatch();
		var man = Go("LeftMan").transform;
		float x = man.position.x;
		// With the arrow held, the man moves more than 0.5 to the left in 0.4 s, and touching the
		// wall stops him completely.
		Do("press LeftArrow"); Do("wait 0.4");
		Assert.True(man.position.x < x - 0.5f);
		Do("trigger LeftMan Wall");
		x = man.position.x;
		Do("wait 0.3");
		Assert.Equal(x, man.position.x);
		Do("release LeftArrow");
		// A jump lifts the stickman above -2.1, and after one second he is back on the ground at
		// -2.33 (two decimals).
		Do("tap UpArrow");
		Assert.True(Go("LeftStickman").transform.position.y > -2.1f);
		Do("wait 1");
		Assert.Equal(-2.33f, Go("LeftStickman").transform.position.y, 2);
		x = Go("Shuttle").transform.position.x;
		// The first Hit serves, sending the shuttle more than 0.5 to the right in 0.3 s. The
		// second is a swing whose hitting flag ends within 0.5 s.
		Do("tap Hit");
		Assert.False(RightPlayerControl._instance.getServe);
		Do("wait 0.3");
		Assert.True(Go("Shuttle").transform.position.x > x + 0.5f);
		Do("tap Hit");
		Assert.True(RightPlayerControl._instance.getHitting);
		Do("wait 0.5");
		Assert.False(RightPlayerControl._instance.getHitting);
	}

	[Fact]
	public void OpponentChasesAndReturnsTheServe()
	{
		StartMatch();
		float x = Go("RightMan").transform.position.x;
		Do("tap Hit");
		// The low swing lasts a few frames, as the opponent steps towards the falling shuttle.
		for (int i = 0; i < 120 && !(AutoControl.Instance.getHitting && Go("RightMan").transform.position.x < x); i++) Driver.Frame();
		// A racket contact sends the shuttle back to the left and upward.
		Do("trigger Shuttle RightRacket");
		Assert.True(Body.velocity.x < 0 && Body.velocity.y > 0);
		// A shuttle kept low gets one swing with one sound, and the racket stays live through it.
		Do("wait 1.2");
		// If the opponent swung again, the hit clip would restart and its time would stay under
		// 0.15 s after this 0.2 s wait.
		Place(2.5f, -2.2f, 0, 0, true);
		Do("wait 0.2");
		Assert.True(Go("Hit").GetComponent<AudioSource>().time > 0.15f);
		Body.isKinematic = false;
		Do("trigger Shuttle RightRacket");
		Assert.True(Body.velocity.x < 0);
	}

	[Fact]
	public void ServeLaunchesAndWallsReflect()
	{
		StartMatch();
		Do("tap Hit"); Do("wait 0.3");
		// The serve goes rightward and lifts the shuttle above -1.43.
		Assert.True(Body.velocity.x > 0 && Go("Shuttle").transform.position.y > -1.43f);
		Body.velocity = new Vector2(4, 1);
		// The net and the wall each reverse x speed and keep a tenth of it: 4 becomes -0.4, then
		// 0.04.
		Do("trigger Shuttle Net");
		Assert.Equal(-0.4f, Body.velocity.x, 3);
		Do("trigger Shuttle Wall");
		Assert.Equal(0.04f, Body.velocity.x, 3);
		float vy = Body.velocity.y;
		Do("trigger Shuttle UpWall");
		// The ceiling turns the shuttle downward, at less than 1 above its former upward speed.
		Assert.True(Body.velocity.y < 0 && Body.velocity.y > -vy - 1);
	}

	[Fact]
	public void SevenPointsWinTheMatch()
	{
		StartMatch();
		// The serve flag is set again after each point.
		PlayerPoint();
		Assert.Equal("Num1-Num0", Score);
		Assert.True(RightPlayerControl._instance.getServe);
		// Six more points make seven, which win the match and save one win and one unlocked level.
		for (int i = 0; i < 6; i++) PlayerPoint();
		Assert.Equal("youwin", SpriteOf("Score"));
		Assert.Equal("win1", SpriteOf("Ball"));
		Assert.Equal(1, PlayerPrefs.GetInt("wins"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked"));
	}

	[Fact]
	public void AfterAWinNextRoundOrMoreGame()
	{
		StartMatch();
		// The two buttons are the win screen's sprites; during the match they do nothing.
		Do("tap PlayerScore");
		// A tap during the match leaves the difficulty at 1. After a win, PlayerScore raises it to
		// 2, saves it and starts a new match at 0-0 in condition 4. ComputerScore goes back to
		// level choice, where PlayerScore no longer raises it.
		Assert.Equal(1, pref2._instance.chosennum);
		for (int i = 0; i < 7; i++) PlayerPoint();
		Do("tap PlayerScore");
		Assert.Equal(2, pref2._instance.chosennum);
		Assert.Equal(2, PlayerPrefs.GetInt("chosennum"));
		Assert.Equal(4, Condition);
		Assert.Equal("Num0-Num0", Score);
		for (int i = 0; i < 7; i++) PlayerPoint();
		Do("tap ComputerScore"); Do("wait 0.3");
		Assert.Equal(2, Condition);
		Do("tap PlayerScore");
		Assert.Equal(2, pref2._instance.chosennum);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeOrBack()
	{
		StartMatch();
		// Pausing stops time and relabels three buttons: Begin shows Back, Music shows Begin
		// (resume) and Feedback shows Exit.
		Do("tap Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Go("Ball").activeSelf);
		Assert.Equal("Back", SpriteOf("Begin"));
		Assert.Equal("Begin", SpriteOf("Music"));
		Assert.Equal("Exit", SpriteOf("Feedback"));
		Do("tap Music");
		// Resuming moves Begin away to y 10, and the Music button shows its sound sprite again.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("SoundOff", SpriteOf("Music"));
		Assert.Equal(10, Go("Begin").transform.position.y);
		Do("tap Pause");
		// Back from pause restores time and returns to level choice.
		Do("tap Begin"); Do("wait 0.3");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Condition);
	}

	[Fact]
	public void SoundButtonsShareOneFlag()
	{
		// Music and Music2 switch the one MusicControl.SoundOn flag, and Music2 shows its sprite
		// for the state a tap would turn on. With sound off, the click sound on Share's source
		// stays silent.
		Do("tap Music");
		Assert.False(MusicControl.SoundOn);
		Assert.False(Go("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("SoundOn", SpriteOf("Music2"));
		Do("tap Share");
		Assert.False(Go("Share").GetComponent<AudioSource>().isPlaying);
		Do("tap Music");
		// On the title screen, Feedback plays the click but does not quit; during a match it
		// quits.
		Do("tap Feedback");
		Assert.True(Go("Share").GetComponent<AudioSource>().isPlaying);
		Assert.False(Driver.Quitting);
		StartMatch();
		Do("tap Music2");
		Assert.False(MusicControl.SoundOn);
		Assert.False(Go("Music2").GetComponent<AudioSource>().isPlaying);
		Do("tap Feedback");
		Assert.True(Driver.Quitting);
	}

	[Fact]
	public void CameraSetsUpSdkBannerAndQuit()
	{
		// Setup is logged on load, but the banner appears only after one second.
		var cam = Go("Camera").GetComponent<tk2dCamera>();
		Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, cam.resolutionOverride[0].autoScaleMode);
		Assert.Contains(Driver.Log, l => l.StartsWith("TJSDK: Setup"));
		Assert.DoesNotContain(Driver.Log, l => l.StartsWith("TJSDK: ShowBanner"));
		Do("wait 1");
		Assert.Contains(Driver.Log, l => l.StartsWith("TJSDK: ShowBanner"));
		var racket = Go("LeftRacket").transform;
		var pose = racket.localPosition;
		// The racket's local position is put back within 0.1 s, so it is reset every frame.
		racket.localPosition = Vector3.zero;
		Do("wait 0.1");
		Assert.Equal(pose, racket.localPosition);
		// Escape quits the game from the title screen.
		Do("key Escape");
		Assert.True(Driver.Quitting);
	}

	[Theory]
	[InlineData(AdLocation.AdLocState.Close, false)]
	public void OtherGamesShowOnlyWhenAdLocationIsOpen(AdLocation.AdLocState state, bool shown)
	{
		// Only the closed ad location is checked, and it hides both other-game buttons.
		TJSDK.Instance.adLocState = state;
		Do("wait 0.5");
		Assert.Equal(shown, Go("BFBtn").activeSelf);
		Assert.Equal(shown, Go("TCSBtn").activeSelf);
	}

	// The flash ramps at slope 1 per 0.2 s up to the hold at 1 (0.2 to 0.3 s), then back down by 0.5 s.
	[Theory]
	[InlineData(0, 0.5f)]
	[InlineData(6, 1f)]
	[InlineData(18, 0.5f)]
	[InlineData(30, 0f)]
	public void FadeRampsMeetTheHold(int frames, float alpha)
	{
		// Each case taps Begin and then steps whole frames, so it samples the flash at a fixed
		// point: rising, at the hold, falling and gone.
		Do("tap Begin");
		for (int i = 0; i < frames; i++) Driver.Frame();
		Assert.Equal(alpha, Go("Fade").GetComponent<Renderer>().material.color.a, 2);
	}

	// Slow floor contacts end the rally once and score for the side opposite the landing; fast ones bounce.
	[Theory]
	[InlineData(1.5f, -5f, "Num1-Num0")]
	[InlineData(-0.05f, -5f, "Num1-Num0")]
	[InlineData(-1.5f, -5f, "Num0-Num1")]
	[InlineData(1.5f, -7f, "Num0-Num0")]
	public void FloorContactScoresBySideAndSpeed(float x, float vy, string score)
	{
		// x -0.05 still counts as the far side, so the court's dividing point lies left of it. The
		// second contact of a slow shuttle shows that a rally is scored only once.
		StartMatch();
		Place(x, -2.4f, 0, vy);
		Do("collide Shuttle Floor");
		if (vy < -6) Assert.True(Body.velocity.y > 0);
		else Do("collide Shuttle Floor");
		Do("wait 0.3");
		Assert.Equal(score, Score);
	}

	// At -1.6 and above the player's return is overhead (x speed kept), below it is low (x speed halved, lift added).
	[Theory]
	[InlineData(-1.2f, true)]
	[InlineData(-2.0f, false)]
	public void PlayerReturnDependsOnHeight(float y, bool overhead)
	{
		// The shuttle comes in at x speed -3. An overhead return keeps that speed of 3, so x speed
		// is at least 3. A low return halves it to 1.5, so the check is false.
		StartMatch();
		Place(-2, y, -3, -3);
		Do("tap Hit");
		Assert.Equal(overhead, RightPlayerControl._instance.getUpDownJudge);
		Do("trigger Shuttle LeftRacket");
		Assert.True(Body.velocity.y > 0);
		Assert.Equal(overhead, Body.velocity.x >= 3);
	}

	// Low swings from difficulty 1, overhead from 2, jump smashes from 4.
	[Theory]
	[InlineData(0, false, false, false)]
	[InlineData(1, true, false, false)]
	[InlineData(2, true, true, false)]
	[InlineData(4, true, true, true)]
	public void OpponentSwingsAsDifficultyAllows(int chosennum, bool low, bool overhead, bool jump)
	{
		// Place serves with a Hit tap, so the hit sound is stopped first; only a swing in the next
		// 0.1 s then counts.
		StartMatch();
		pref2._instance.chosennum = chosennum;
		var hitSound = Go("Hit").GetComponent<AudioSource>();
		Place(2.5f, -2.2f, 0, 0, true);
		hitSound.Stop();
		Do("wait 0.1");
		Assert.Equal(low, hitSound.isPlaying);
		// Holding the shuttle on the player's side for 1.2 s lets the opponent's low swing end
		// before the overhead case.
		Place(-2f, 0, 0, 0, true);
		Do("wait 1.2");
		Place(2.2f, -0.8f, 0, 0, true);
		Do("wait 0.1");
		Assert.Equal(overhead, AutoControl.Instance.getHitting);
		Place(2.5f, -0.1f, 0, 0, true);
		bool jumped = false;
		// The opponent's shadow hides while he is in the air, which is checked over 180 frames.
		for (int i = 0; i < 180; i++) { Driver.Frame(); jumped |= !Go("RightShadow").activeSelf; }
		Assert.Equal(jump, jumped);
	}
}
