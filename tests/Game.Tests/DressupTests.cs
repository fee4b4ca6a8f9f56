/*
 * Runs scene "start" in dressup mode and checks the menu, the dressup screen, the sound switch and
 * the two prefs layers PlayerPrefsController and SSWPrefs. The constructor nulls the controllers'
 * private singletons and SSWPrefs' init flag, so each test rebuilds them from PlayerPrefs and
 * starts with SSWPrefs uninitialized under app id "10000". Start, OpenDressup and the small
 * finders bring the scene to a known screen and read the active state, audio sources and sprites
 * of named objects.
 */
using System.Linq;
using System.Reflection;
using Host;
using TapTap.TapAd;
using UnityEngine;
using Xunit;

// Scene "start" in dressup mode, audio settings and SSWPrefs: one test per job, then the rules they rest on.
public class DressupTests : TestBase
{
	/// <summary>
	/// A null instance makes the next Instance call build the controller again and read it from
	/// PlayerPrefs.
	/// </summary>
	public DressupTests() : base("dressup")
	{
		ResetStatic(typeof(PlayerPrefsController), "instance", null);
		ResetStatic(typeof(BackgroundMusicController), "instance", null);
		ResetStatic(typeof(EffectMusicController), "instance", null);
		ResetStatic(typeof(SSWPrefs), "hasInited", false);
		SSWPrefs.sswAppid = "10000";
		showmanager.replaypressed = false;
	}

	static void ResetStatic(System.Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	static GameObject Go(string name) { return Commands.Find(name); }
	static bool Active(string name) { return Go(name).activeInHierarchy; }
	static AudioSource Source(string name) { return Go(name).GetComponent<AudioSource>(); }
	static string Icon { get { return Go("MusicIcon").GetComponent<tk2dSlicedSprite>().CurrentSprite.name; } }

	// Loads the start screen and lets the menu check the ad location.
	void Start() { Load("start"); Do("wait 0.1"); }

	/// <summary>
	/// The one second wait lets the black cover fade finish, so the dressup objects are active.
	/// </summary>
	void OpenDressup() { Start(); Do("tap StartGame"); Do("wait 1"); }

	[Fact]
	public void StartFadesCoverThenShowsDressupAndEscapeReturnsThenQuits()
	{
		Start();
		Do("tap StartGame");
		// The cover starts fading in on the same frame as the tap.
		Assert.True(Go("BlackCover").GetComponent<tk2dSprite>().color.a > 0);
		Do("wait 1");
		Assert.False(Active("Begin"));
		Assert.True(Active("GoodSprites") && Active("Gamemanager"));
		// A replay's flag, still set, does not skip the start screen on the way back.
		showmanager.replaypressed = true;
		// The first Escape returns to the start screen, and only the second one quits.
		Do("key Escape");
		Assert.True(Active("Begin") && Active("StartGame"));
		Assert.False(Active("GoodSprites") || Active("Gamemanager"));
		Assert.False(Driver.Quitting);
		Do("key Escape");
		Assert.True(Driver.Quitting);
	}

	[Theory]
	[InlineData(AdLocation.AdLocState.Close, false)]
	public void MenuShowsButtonsOnlyWhenAdLocationOpen(AdLocation.AdLocState state, bool buttons)
	{
		// Only the closed ad location is checked. It hides the three game buttons and shows the
		// plain title set instead.
		Load("start");
		TJSDK.Instance.adLocState = state;
		Do("wait 0.1");
		foreach (var name in new[] { "StartGame", "TanChiShe", "BaFen" })
			Assert.Equal(buttons, Active(name));
		foreach (var name in new[] { "Star", "Title", "Title2", "StartButton" })
			Assert.Equal(!buttons, Active(name));
	}

	[Theory]
	[InlineData("BaFen", "BFUI")]
	[InlineData("TanChiShe", "TCSGame")]
	public void MenuButtonsLoadOtherGames(string button, string scene)
	{
		Start();
		Do("tap " + button);
		// These scenes load at the tap, with no wait.
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void ItemPressPlaysPutOnShowsItemAndSetsFlag()
	{
		OpenDressup();
		// Each item tap sets its flag, shows its sprite and plays one "puton" one-shot, so two
		// taps give a count of 2.
		Do("tap Hair1");
		Do("tap Sock8");
		Assert.True(goodsmanager.ishair1 && goodsmanager.issock8);
		Assert.True(Active("Hair1Sprite") && Active("Sock8Sprite"));
		Assert.Equal(2, Source("AudioController").oneShotCount);
		Assert.Equal("puton", Source("AudioController").lastOneShot.name);
	}

	[Fact]
	public void SoundSwitchTurnsMusicAndEffectsOffAndIsReadBackAtNextStart()
	{
		Start();
		// The icon shows the state a tap would switch to: "off" while sound is on.
		Assert.Equal("off", Icon);
		Assert.Equal("bgmusic", Source("BackgroundMusicController").clip.name);
		Assert.True(Source("BackgroundMusicController").isPlaying);
		Assert.Equal(0.4f, Source("BackgroundMusicController").volume);
		Do("tap MusicIcon");
		Do("wait 0.1");
		Assert.Equal("on", Icon);
		// The click is played before the effects volume drops to 0.
		Assert.Equal("button_click", Source("AudioController").lastOneShot.name);
		Assert.Equal(0f, Source("AudioController").volume);
		Assert.Equal(0f, Source("BackgroundMusicController").volume);

		// The saved prefs are written, the driver is reset and the prefs are loaded back, which
		// acts like a restart. The controller and scene list are then rebuilt so the saved turnOff
		// is read on Start.
		PlayerPrefs.Save();
		Driver.Reset();
		Driver.LoadPrefs();
		ResetStatic(typeof(PlayerPrefsController), "instance", null);
		SceneList.Register("dressup");
		Start();
		Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.bgMusicState);
		Assert.Equal("on", Icon);
		Assert.Equal(0f, Source("BackgroundMusicController").volume);
		Do("tap MusicIcon");
		// Turning music back on sets the background volume to 0.3, not the 0.4 the scene started
		// with, and the effects volume to 0.5.
		Assert.Equal(0.3f, Source("BackgroundMusicController").volume);
		Assert.Equal(0.5f, Source("AudioController").volume);

		// BFUI's UISceneMgr plays its music through the kept controller, which turns its source off there.
		Do("tap BaFen");
		// UISceneMgr in BFUI disables the background music source.
		Assert.False(Source("BackgroundMusicController").enabled);
	}

	[Fact]
	public void DialogueBoxSlidesLeftAndComesBackAfterOneSecond()
	{
		Start();
		// The button hides while the box is away. After 0.5 s the box is at x 240 (one decimal),
		// and after 1 s it is back at (450, 190, -2) with the button shown again.
		Do("tap SjgButton");
		Assert.False(Active("SjgButton"));
		Do("wait 0.5");
		Assert.Equal(240f, Go("DialogueBox").transform.position.x, 1);
		Do("wait 0.5");
		Assert.Equal(new Vector3(450, 190, -2), Go("DialogueBox").transform.position);
		Assert.True(Active("SjgButton"));
	}

	[Fact]
	public void ItemFlagsGoBackToDefaultsOnEnable()
	{
		OpenDressup();
		Do("tap Hair1");
		goodsmanager.ishair5 = goodsmanager.isdr4 = goodsmanager.isxz4 = goodsmanager.iso1 = false;
		goodsmanager.isoutfit6 = goodsmanager.isxz9 = true;
		// Deactivating and reactivating Gamemanager runs its OnEnable. That sets these four flags
		// back to true and clears the others, hair1 included.
		Go("Gamemanager").SetActive(false);
		Go("Gamemanager").SetActive(true);
		Assert.True(goodsmanager.ishair5 && goodsmanager.isdr4 && goodsmanager.isxz4 && goodsmanager.iso1);
		Assert.False(goodsmanager.ishair1 || goodsmanager.isoutfit6 || goodsmanager.isxz9);
	}

	[Fact]
	public void PlayerPrefsControllerWritesDefaultsOnFirstReadAndKeepsSavedValues()
	{
		// The first read writes 0 for each missing key under the "13750_Game_" prefix. A saved 1
		// is read as turnOff for music and On for review, and the untouched effects key stays
		// turnOn.
		var p = PlayerPrefsController.Instance;
		Assert.Equal(AudioState.turnOn, p.bgMusicState);
		Assert.Equal(AudioState.turnOn, p.soundEffectState);
		Assert.Equal(ReviewState.Off, p.reviewState);
		foreach (var key in new[] { "13750_Game_BGMusicState", "13750_Game_SoundEffectState", "13750_Game_ReviewState" })
			Assert.Equal(0, PlayerPrefs.GetInt(key, -1));

		PlayerPrefs.SetInt("13750_Game_BGMusicState", 1);
		PlayerPrefs.SetInt("13750_Game_ReviewState", 1);
		ResetStatic(typeof(PlayerPrefsController), "instance", null);
		p = PlayerPrefsController.Instance;
		Assert.Equal(AudioState.turnOff, p.bgMusicState);
		Assert.Equal(AudioState.turnOn, p.soundEffectState);
		Assert.Equal(ReviewState.On, p.reviewState);
	}

	[Fact]
	public void ReviewStateOnlyGoesFromOffToOn()
	{
		var p = PlayerPrefsController.Instance;
		// A second call leaves the state On and still saves 1.
		p.ChangeReviewState();
		Assert.Equal(ReviewState.On, p.reviewState);
		p.ChangeReviewState();
		Assert.Equal(ReviewState.On, p.reviewState);
		Assert.Equal(1, PlayerPrefs.GetInt("13750_Game_ReviewState"));
	}

	[Fact]
	public void SSWPrefsBeforeInitIgnoresSettersAndAnswersZeroOrEmpty()
	{
		// Before Init, setters and deletes do nothing, not even to the existing "10000_n". Getters
		// give 0 or "" and ignore their defaults. Each of the ten calls (four writes or deletes,
		// six reads) logs one error.
		PlayerPrefs.SetInt("10000_n", 3);
		SSWPrefs.SetFloat("f", 1.5f);
		SSWPrefs.SetString("s", "x");
		SSWPrefs.DeleteKey("n");
		SSWPrefs.DeleteAll();
		Assert.True(PlayerPrefs.HasKey("10000_n"));
		Assert.False(PlayerPrefs.HasKey("10000_f") || PlayerPrefs.HasKey("10000_s"));
		Assert.Equal(0, SSWPrefs.GetInt("n", 7));
		Assert.Equal(0, SSWPrefs.GetInt("n"));
		Assert.Equal(0f, SSWPrefs.GetFloat("f", 2f));
		Assert.Equal(0f, SSWPrefs.GetFloat("f"));
		Assert.Equal("", SSWPrefs.GetString("s", "d"));
		Assert.Equal("", SSWPrefs.getString("s"));
		Assert.Equal(10, Driver.Log.Count(l => l.StartsWith("Error: ")));
	}

	[Fact]
	public void SSWPrefsAfterInitPrefixesEveryKeyWithAppId()
	{
		// After Init("42") every key is stored as "42_" plus its name, and missing keys give the
		// caller's default.
		SSWPrefs.Init("42");
		SSWPrefs.SetFloat("f", 1.5f);
		SSWPrefs.SetString("s", "x");
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("42_f"));
		Assert.Equal("x", PlayerPrefs.GetString("42_s"));
		Assert.Equal(1.5f, SSWPrefs.GetFloat("f"));
		Assert.Equal("x", SSWPrefs.getString("s"));
		Assert.Equal(9, SSWPrefs.GetInt("n", 9));
		Assert.Equal("d", SSWPrefs.GetString("t", "d"));
		SSWPrefs.DeleteKey("f");
		Assert.False(PlayerPrefs.HasKey("42_f"));
		PlayerPrefs.SetInt("other", 1);
		// DeleteAll also removes the unprefixed "other", so it clears every PlayerPrefs key, not
		// just this app's.
		SSWPrefs.DeleteAll();
		Assert.False(PlayerPrefs.HasKey("other") || PlayerPrefs.HasKey("42_s"));
		Assert.DoesNotContain(Driver.Log, l => l.StartsWith("Error: "));
	}
}
