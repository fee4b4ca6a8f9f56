/*
 * Checks the skin store of the TCSGame scene: listing, selecting, buying with coins or payment,
 * special skins, the start-screen skin and the toast and hint popup. Tests tap buttons by object
 * name and read results from PrefData, PlayerPrefs, PKListener.State and the host log. The popup
 * reacts differently depending on PKListener.State, so some tests set that state by hand between
 * taps. Selecting a skin takes two taps: the first shows the selection board and the second acts
 * on the skin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using SnakeBalls;
using TapTap.TapAd;
using UnityEngine;
using Xunit;

public class TcsStoreTests : TestBase
{
	public TcsStoreTests()
	{
		PKListener.State = GameState.OnStart;
		// Clears SkinConfig's private static instance through reflection so each test builds its
		// skin config again on the reset engine.
		typeof(SkinConfig).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	PromitView Promit { get { return Commands.Find("Promit").GetComponent<PromitView>(); } }

	/// <summary>
	/// Loads the scene and opens the store, then returns the list that holds the skin items.
	/// </summary>
	ShowedList OpenStore()
	{
		Load("TCSGame");
		Do("tap StoreBtn");
		return Commands.Find("Store").GetComponent<ShowedList>();
	}

	// The second select of a skin (the first, if it is not the selected one already).
	void DoubleSelect(Skin skin)
	{
		if (!skin.Board.activeSelf)
			Do("tap " + skin.name);
		Do("tap " + skin.name);
	}

	[Fact]
	public void Store_ListsTenSkinsWithTheCurrentFirstAndSelectsIt()
	{
		// Owning skin 14 and making it current should put it first in the list, unlocked and
		// selected.
		PrefData.BoughtSkin(14);
		PrefData.UpdateCurrentSkin(14);
		var list = OpenStore();
		Assert.Equal(GameState.OnStore, PKListener.State);
		Assert.Equal(10, list.skins.Select(s => s.SkinIndex).Distinct().Count());
		var first = list.ItemObj.transform.GetChild(0).GetComponent<Skin>();
		Assert.Equal("14", first.SkinIndex);
		Assert.Equal("已解锁", first.SkinPriceText.text);
		// Only the current skin shows its selection board.
		Assert.Equal(new[] { first }, list.skins.Where(s => s.Board.activeSelf));
		foreach (var s in list.skins)
		{
			Assert.Equal(SkinConfig.Instance.Infos[int.Parse(s.SkinIndex)].SkinDes, s.SkinNameText.text);
			Assert.Equal(s != first, s.LockImg.activeSelf);
		}
		Do("tap StoreClose");
		Assert.Equal(GameState.OnStart, PKListener.State);
		Do("tap StoreBtn");
		// Reopening the store after closing it shows no popup.
		Assert.False(Promit.gameObject.activeSelf);
	}

	[Fact]
	public void CoinSkin_TooFewCoinsToastsInTheStoreHintsAnAdElsewhere_EnoughBuysIt()
	{
		var list = OpenStore();
		// On a fresh start there are no coins, so any locked coin skin cannot be bought.
		var skin = list.skins.First(s => s.BoughtWay == "coin" && s.IsLocked);
		DoubleSelect(skin);
		Assert.True(Promit.ToastObj.activeInHierarchy);
		Assert.Equal("金币不足\n快去玩游戏获取金币吧", Promit.ToastText.text);
		Do("tap Ok");

		// Outside the store the same tap offers a hint, and "Yes" logs an interstitial ad request.
		PKListener.State = GameState.OnStart;
		Do("tap " + skin.name);
		Assert.True(Promit.HintObj.activeInHierarchy);
		Do("tap Yes");
		Assert.Contains(Driver.Log, l => l.StartsWith("TJSDK: ShowInsert"));

		PKListener.State = GameState.OnStore;
		// Adds five coins more than the price, so exactly 5 coins should remain after buying.
		PrefData.AddCoins(skin.SkinPrice + 5);
		Do("tap " + skin.name);
		Assert.Equal("您确定购买" + skin.SkinDes + "吗?", Promit.HintText.text);
		Do("tap Yes");
		Assert.Equal(5, PrefData.GetCoins());
		Assert.False(PrefData.IsLocked(skin.SkinIndex));
		Assert.False(skin.LockImg.activeSelf);
		// A skin bought with coins also becomes the current skin.
		Assert.Equal(int.Parse(skin.SkinIndex), PrefData.GetCurrentSkin());
	}

	[Fact]
	public void RmbSkin_GoesToPayment_FailsUnpaid_PaidUnlocksItAndTheFirstPaySkins()
	{
		var list = OpenStore();
		var skin = list.skins.First(s => s.BoughtWay == "rmb");
		DoubleSelect(skin);
		// paySucceeds is not set yet, so the payment call is logged but fails and the skin stays
		// locked.
		Assert.Contains(Driver.Log, l => l.StartsWith("TJSDK: PayAndroid"));
		Assert.Equal("购买失败", Promit.ToastText.text);
		Assert.True(PrefData.IsLocked(skin.SkinIndex));

		TJSDK.Instance.paySucceeds = true;
		Do("tap " + skin.name);
		Assert.Equal("购买成功\n首次充值，获得首充皮肤", Promit.ToastText.text);
		Assert.False(PrefData.IsLocked(skin.SkinIndex));
		// The first successful payment also unlocks skins 13 and 7, clears the first-pay flag and
		// hides the Gift object.
		Assert.False(PrefData.IsLocked("13"));
		Assert.False(PrefData.IsLocked("7"));
		Assert.False(PrefData.IsFirstPay());
		Assert.False(Commands.Find("Gift").activeSelf);

		// Further paid purchases show only the plain success toast, without the first-pay bonus.
		var second = list.skins.First(s => s.BoughtWay == "rmb" && s.IsLocked);
		DoubleSelect(second);
		Assert.Equal("购买成功", Promit.ToastText.text);
		Assert.False(PrefData.IsLocked(second.SkinIndex));
	}

	[Fact]
	public void SpecialSkinsShowTheirMessage_AnUnlockedSkinBecomesCurrent()
	{
		// Every coin skin is marked bought so the final double select changes the skin instead of
		// offering a purchase.
		foreach (var info in SkinConfig.Instance.Infos.Where(i => i.BoughtWay == "coin"))
			PrefData.BoughtSkin(int.Parse(info.SkinIndex));
		var list = OpenStore();
		var messages = new Dictionary<string, string> {
			{ "first", "皮肤只能通过首充获得哟" }, { "gift", "皮肤只能通过礼包购买哟" }, { "jhm", "皮肤只能通过激活码兑换哟" } };
		var special = list.skins.Where(s => messages.ContainsKey(s.BoughtWay)).ToList();
		// Each of the three special buying ways appears in the list and shows its own fixed toast.
		Assert.Equal(3, special.Select(s => s.BoughtWay).Distinct().Count());
		foreach (var s in special)
		{
			DoubleSelect(s);
			Assert.Equal(messages[s.BoughtWay], Promit.ToastText.text);
			Do("tap Ok");
		}

		// Skin 0 is skipped because it is the current skin from the start.
		var skin = list.skins.First(s => s.BoughtWay == "coin" && s.SkinIndex != "0");
		DoubleSelect(skin);
		Assert.Equal(int.Parse(skin.SkinIndex), PrefData.GetCurrentSkin());
		Assert.Equal("更换皮肤为 : " + skin.SkinDes, Promit.ToastText.text);
	}

	[Fact]
	public void StartSkin_ShowsTheCurrentSkinShakingAndIsNotSelectable()
	{
		PrefData.BoughtSkin(14);
		PrefData.UpdateCurrentSkin(14);
		Load("TCSGame");
		var skin = Commands.Find("StartSkin").GetComponent<Skin>();
		Assert.Equal("14", skin.SkinIndex);
		// Body[4] of skin 14 uses its "end" sprite.
		Assert.Equal("Skin/Sprite/14/end", skin.Body[4].sprite.name);
		// The start-screen skin cannot be selected, so tapping it shows no popup.
		Assert.False(skin.canSelect);
		Do("wait 0.3");
		// After 0.3 s the head has moved off x 0, which shows the skin is shaking.
		Assert.NotEqual(0f, skin.Body[0].transform.localPosition.x);
		Do("tap StartSkin");
		Assert.False(Promit.gameObject.activeSelf);
	}

	[Fact]
	public void PromitView_ToastsAndHintsCallBackYesAndNo()
	{
		Load("TCSGame");
		var promit = Promit;
		GameUIManager.Instance.PromitMsg("你好");
		Assert.True(promit.ToastObj.activeInHierarchy);
		Assert.False(promit.HintObj.activeSelf);
		Assert.Equal("你好", promit.ToastText.text);
		Do("tap Ok");
		Assert.False(promit.gameObject.activeSelf);

		var answers = new List<string>();
		// Yes and No each close the popup and run only their own callback, in the order the
		// buttons are tapped.
		foreach (var button in new[] { "Yes", "No" })
		{
			promit.Hint("要吗?", () => answers.Add("yes"), () => answers.Add("no"), "要", "不要");
			Assert.True(promit.HintObj.activeInHierarchy);
			Assert.Equal("要吗?", promit.HintText.text);
			Assert.Equal("不要", promit.NoBtnText.text);
			Do("tap " + button);
			Assert.False(promit.gameObject.activeSelf);
		}
		Assert.Equal(new[] { "yes", "no" }, answers);
	}

	[Fact]
	public void IsLocked_SkinZeroOwnedOthersUntilBought_IsFirstPay_UntilTheKeySaysFalse()
	{
		// Skin 0 counts as owned without buying. FirstPay counts as true when the key is missing
		// or "true", and false only when it is "false".
		Assert.False(PrefData.IsLocked("0"));
		Assert.True(PrefData.IsLocked("5"));
		PrefData.BoughtSkin(5);
		Assert.False(PrefData.IsLocked("5"));
		Assert.True(PrefData.IsFirstPay());
		PlayerPrefs.SetString("FirstPay", "true");
		Assert.True(PrefData.IsFirstPay());
		PlayerPrefs.SetString("FirstPay", "false");
		Assert.False(PrefData.IsFirstPay());
	}

	[Theory]
	[InlineData("12", "coin", "金币:300")]
	[InlineData("12", "rmb", "金额:300元")]
	[InlineData("12", "first", "名字")]
	[InlineData("0", "coin", "已解锁")]
	public void PriceText_ByWayOfBuying_UnlockedSaysSo(string index, string way, string text)
	{
		Load("TCSGame");
		var skin = Commands.Find("Skin0").GetComponent<Skin>();
		// The price text depends on the buying way, and index "0" overrides it with the unlocked
		// text and hides the lock.
		skin.Init(index, 300, "名字", way, "0", 1);
		Assert.Equal(text, skin.SkinPriceText.text);
		Assert.Equal(index != "0", skin.LockImg.activeSelf);
	}

	[Theory]
	[InlineData("0", 1, "head,head,head,head,head", 50, 50, -50)]
	[InlineData("1", 1, "head,0,0,0,0", 80, 50, -45)]
	[InlineData("1", 2, "head,0,1,0,1", 80, 50, -45)]
	[InlineData("2", 1, "head,0,0,0,0", 60, 60, -60)]
	[InlineData("2", 2, "head,0,1,0,1", 60, 60, -60)]
	[InlineData("3", 1, "head,0,0,0,end", 80, 50, -45)]
	[InlineData("3", 2, "head,0,1,0,end", 80, 50, -45)]
	public void LoadSprite_LaysOutTheBodyByKind(string kind, int count, string sprites, float head, float body, float secondBodyY)
	{
		Load("TCSGame");
		var skin = Commands.Find("Skin0").GetComponent<Skin>();
		// Kind 0 uses the head sprite for all five parts at 50. Kinds 1 to 3 use sprite 0, or
		// alternate 0 and 1 when count is 2, and kind 3 ends on "end". The head size, body size
		// and Body[2]'s y offset are set by kind.
		skin.Init("5", 0, "名字", "coin", kind, count);
		Assert.Equal(sprites.Split(',').Select(s => "Skin/Sprite/5/" + s), skin.Body.Select(b => b.sprite.name));
		Assert.Equal(new Vector2(head, head), skin.Body[0].rectTransform.sizeDelta);
		Assert.All(skin.Body.Skip(1), b => Assert.Equal(new Vector2(body, body), b.rectTransform.sizeDelta));
		Assert.Equal(secondBodyY, skin.Body[2].transform.localPosition.y);
	}
}
