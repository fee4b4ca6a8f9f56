/*
 * Drives the BF menu scene through TestBase's Load and Do commands, then checks the results in
 * GlobalData, PlayerPrefs, the driver log and the sprites and renderers of named objects. xUnit
 * builds a new instance for each test, so the constructor's resets run before every test and each
 * test starts from the same counts and private static flags. The helpers find objects by name with
 * Commands.Find, and Unit reads the sprite that marks a shop item as for sale or bought. A payment
 * goes through only once TJSDK.Instance.paySucceeds is set, so a test that buys sets it before the
 * tap.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using TapTap.TapAd;
using UnityEngine;
using Xunit;

// The BF menu and its shop: UISceneMgr and ShopMgr in scene "BFUI".
public class BFTests : TestBase
{
	/// <summary>
	/// These are the start values the tests assume: one unlocked level, one revive, level mode at
	/// level 0, no hint shown yet, and buyIndex at -1, the value PayCallBack leaves after a
	/// finished payment.
	/// </summary>
	public BFTests() : base("badminton")
	{
		GlobalData.unLockNum = 1;
		GlobalData.reviveTimes = 1;
		GlobalData.gameMode = GameModel.LEVEL;
		GlobalData.curLevel = 0;
		SetStatic(typeof(UISceneMgr), "isShow", false);
		SetStatic(typeof(ShopMgr), "buyIndex", -1);
	}

	/// <summary>
	/// The field is looked up by its private name, so a renamed field makes GetField return null
	/// and SetValue then throws.
	/// </summary>
	static void SetStatic(System.Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	static T Get<T>(string name) where T : Component
	{
		return Commands.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// The sprite is "unitN" while item N is for sale and "HasBuy" once it is owned.
	/// </summary>
	static string Unit(int item)
	{
		return Commands.Find("Item" + item).transform.Find("Unit").GetComponent<tk2dSprite>().CurrentSprite.name;
	}

	/// <summary>
	/// The title and stage sprites carry the suffix of the system language. The share icon file is
	/// written on load and begins with the JPEG start-of-image marker FF D8. The hint hides after 4
	/// seconds and stays hidden on the next load. Only level 1 is unlocked, so tapping Level2
	/// leaves curLevel at 0.
	/// </summary>
	[Fact]
	public void MenuLocalizesHintsOnceWritesIconAndOpensOnlyUnlockedLevels()
	{
		Load("BFUI");
		string lang = ZHLocalization.GetLanguageAB(Application.systemLanguage);
		Assert.Equal("gameName_" + lang, Get<tk2dSprite>("GameName").CurrentSprite.name);
		Assert.Equal("Stage2_" + lang, Get<tk2dSprite>("Stage2").CurrentSprite.name);
		byte[] icon = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ShareIcon9527.jpg"));
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, icon.Take(2).ToArray());
		Assert.True(Commands.Find("HintBG").activeSelf);
		Do("wait 4");
		Assert.False(Commands.Find("HintBG").activeSelf);
		Load("BFUI");
		Assert.False(Commands.Find("HintBG").activeSelf);

		Assert.False(Get<Renderer>("Lock1").enabled);
		Assert.True(Get<Renderer>("Lock2").enabled);
		Do("tap Level2");
		Assert.Equal(0, GlobalData.curLevel);
		Do("tap Level1");
		Assert.Equal(1, GlobalData.curLevel);
		Assert.Equal(GameModel.LEVEL, GlobalData.gameMode);
		// The next scene loads only after a one second wait.
		Do("wait 1");
		Assert.Equal("BFGame", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Endless", "BFGame")]
	[InlineData("Quit", "start")]
	[InlineData("Back", "start")]
	public void MenuButtonsLoadTheirScene(string button, string scene)
	{
		Load("BFUI");
		Do("tap " + button);
		Do("wait 1");
		Assert.Equal(scene, Application.loadedLevelName);
		// Endless also switches the game mode, while the other two buttons only change the scene.
		if (button == "Endless") Assert.Equal(GameModel.ENDLESS, GlobalData.gameMode);
	}

	[Fact]
	public void ShareHandsTitleTextIconAndLinkToTheSdk()
	{
		Load("BFUI");
		Do("tap Share");
		// Single requires exactly one share line. Among the strings in shareStr, at least one must
		// appear. Backslashes are turned into slashes so that the icon path matches on any
		// platform.
		string line = Driver.Log.Single(l => l.StartsWith("TJSDK: Share"));
		Assert.Contains("八分音符酱-游戏输出全靠吼", line);
		Assert.Contains(UISceneMgr.shareStr, s => line.Contains(s));
		Assert.Contains(Path.Combine(Application.persistentDataPath, "ShareIcon9527.jpg").Replace('\\', '/'), line.Replace('\\', '/'));
		Assert.Contains("http://wap.game.oppomobile.com/game/index/gameId/", line);
	}

	/// <summary>
	/// The first tap of Item0 asks for a payment that fails, so nothing changes. After a successful
	/// payment, item 0 raises the unlock count to 2 and opens Lock2, and item 3 saves int.MaxValue
	/// revives.
	/// </summary>
	[Fact]
	public void ShopSellsUntilPaidAndShowsBoughtItems()
	{
		Load("BFUI");
		Do("tap Shop");
		Do("tap Item0");
		Assert.Contains(Driver.Log, l => l.StartsWith("TJSDK: PayAndroid"));
		Assert.Equal(1, GlobalData.unLockNum);
		Assert.False(Commands.Find("BuyResult").activeSelf);
		Assert.Equal("unit0", Unit(0));

		TJSDK.Instance.paySucceeds = true;
		Do("tap Item0");
		Assert.True(Commands.Find("BuyResult").activeSelf);
		Assert.Equal("BuySuccess", Get<tk2dSprite>("BuyResultSprite").CurrentSprite.name);
		Assert.Equal("HasBuy", Unit(0));
		Assert.Equal("", Commands.Find("Item0").transform.Find("NumText").GetComponent<TextMesh>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("UnLockNum"));
		Assert.False(Get<Renderer>("Lock2").enabled);
		Do("tap BuyConfirm");
		Do("tap Item3");
		Assert.Equal(int.MaxValue, PlayerPrefs.GetInt("ReviveTimes"));
		Do("tap ShopBack");
		Do("tap Level2");
		Assert.Equal(2, GlobalData.curLevel);

		TextMesh revives = Get<TextMesh>("ReviveTimesText");
		Load("BFUI");
		Assert.Equal("无限", revives.text);
		// Ownership outlives a reload: items 0 and 3 show HasBuy, and items 1 and 2 are still for
		// sale.
		Assert.Equal(new[] { "HasBuy", "unit1", "unit2", "HasBuy" }, Enumerable.Range(0, 4).Select(Unit).ToArray());
	}

	/// <summary>
	/// The Rank button is inactive after load, so the test activates it to reach its click handler.
	/// </summary>
	[Fact]
	public void RankHandlerCallsTheLeaderboardWhileItsButtonIsHidden()
	{
		Load("BFUI");
		Assert.False(Commands.Find("Rank").activeSelf);
		Commands.Find("Rank").SetActive(true);
		Do("tap Rank");
		Assert.Contains(Driver.Log, l => l.StartsWith("GameCenterMgr:"));
	}

	/// <summary>
	/// Each setter keeps the larger value: SetUnlock(3) then SetUnlock(2) leaves 3 in both
	/// GlobalData and PlayerPrefs, and revives stay at 10 after 10 then 5.
	/// </summary>
	[Fact]
	public void SetUnlockAndSetReviveTimesNeverLower()
	{
		UISceneMgr.SetUnlock(3);
		UISceneMgr.SetUnlock(2);
		UISceneMgr.SetReviveTimes(10);
		UISceneMgr.SetReviveTimes(5);
		Assert.Equal(3, GlobalData.unLockNum);
		Assert.Equal(3, PlayerPrefs.GetInt("UnLockNum"));
		Assert.Equal(10, GlobalData.reviveTimes);
		Assert.Equal(10, PlayerPrefs.GetInt("ReviveTimes"));
	}

	/// <summary>
	/// Items 0 and 1 unlock levels 2 and 3, and items 2 and 3 raise revives to 10 and 999. With all
	/// of these already owned, the shop logs the message and asks for no payment.
	/// </summary>
	[Theory]
	[InlineData(0, "level 2 has unlocked!")]
	[InlineData(1, "level 3 has unlocked!")]
	[InlineData(2, "reviveTimes has been reach 10!")]
	[InlineData(3, "reviveTimes has been reach 999!")]
	public void ShopSkipsThePaymentOfWhatIsAlreadyOwned(int item, string message)
	{
		PlayerPrefs.SetInt("UnLockNum", 3);
		PlayerPrefs.SetInt("hasBuy" + item, 1);
		GlobalData.reviveTimes = 999;
		Load("BFUI");
		Assert.Equal("HasBuy", Unit(item));
		Do("tap Shop");
		Do("tap Item" + item);
		Assert.Contains(message, Driver.Log);
		Assert.DoesNotContain(Driver.Log, l => l.StartsWith("TJSDK: PayAndroid"));
	}

	/// <summary>
	/// With item 2 pending, result 0 buys it: revives go from 1 to 10, the result screen shows and
	/// buyIndex goes back to -1. Results 1 and -1 also clear the index without buying. Result 2
	/// keeps the index at 2 and shows nothing.
	/// </summary>
	[Theory]
	[InlineData(0, 10, -1)]
	[InlineData(1, 1, -1)]
	[InlineData(-1, 1, -1)]
	[InlineData(2, 1, 2)]
	public void PayCallBackBuysOnlyOnZero(int result, int revives, int buyIndexAfter)
	{
		Load("BFUI");
		SetStatic(typeof(ShopMgr), "buyIndex", 2);
		ShopMgr.PayCallBack(result);
		Assert.Equal(revives, GlobalData.reviveTimes);
		Assert.Equal(result == 0, Commands.Find("BuyResult").activeSelf);
		Assert.Equal(buyIndexAfter, typeof(ShopMgr).GetField("buyIndex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
	}
}
