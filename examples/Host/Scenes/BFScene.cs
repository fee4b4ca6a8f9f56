/*
 * Builds the objects of the BF menu scene: a main camera, music and sound managers, a UISceneMgr
 * wired to its level, endless and option buttons, and a ShopMgr with its panel. Make creates an
 * object and parents it, Sprite adds a tk2d sprite on top of Make, and Button adds a tk2dUIItem on
 * top of Sprite. Each panel or overlay that starts hidden is deactivated only after its children
 * exist, so its children are inactive in the hierarchy until the panel is shown. BuildGame builds
 * nothing and only logs.
 */
using UnityEngine;

namespace Host.Scenes
{
	// "BFUI": the BF menu (UISceneMgr) and its shop (ShopMgr); "BFGame": the BF game, whose scripts are not in this project.
	public static class BFScene
	{
		static GameObject Make(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			// Passing false to SetParent keeps the child's local transform, so a new child sits at
			// its parent's origin.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>
		/// The type parameter lets one helper make either a tk2dSprite or a tk2dSlicedSprite and
		/// return it already typed.
		/// </summary>
		static T Sprite<T>(string name, string sprite, GameObject parent = null) where T : tk2dBaseSprite
		{
			T s = Make(name, parent).AddComponent<T>();
			s.SetSprite(sprite);
			return s;
		}

		static tk2dUIItem Button(string name, string sprite, GameObject parent = null)
		{
			return Sprite<tk2dSprite>(name, sprite, parent).gameObject.AddComponent<tk2dUIItem>();
		}

		static AudioClip Clip(string name)
		{
			// 44100 samples at 44100 Hz is a one-second mono clip, created as not streamed.
			return AudioClip.Create(name, 44100, 1, 44100, false);
		}

		public static void Build()
		{
			GameObject cam = Make("Main Camera");
			// The MainCamera tag is what Camera.main looks for.
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			Make("BackgroundMusicController").AddComponent<BackgroundMusicController>();
			GameObject sound = Make("GameSoundMgr");
			sound.AddComponent<AudioSource>();
			// The btnSound clip goes onto the same object that carries the AudioSource.
			sound.AddComponent<GameSoundMgr>().btnSound = Clip("btnSound");

			GameObject menu = Make("UISceneMgr");
			UISceneMgr ui = menu.AddComponent<UISceneMgr>();
			ui.levelBtns = new tk2dUIItem[3];
			ui.levelSprites = new tk2dSprite[3];
			ui.levelLockSprites = new tk2dSlicedSprite[3];
			// The three slots share one index i. LevelN holds the StageN_en sprite and a LockN
			// sliced sprite as its children, so index 0 gives Level1, Stage1_en and Lock1.
			for (int i = 0; i < 3; i++)
			{
				ui.levelBtns[i] = Button("Level" + (i + 1), "levelBtn", menu);
				ui.levelSprites[i] = Sprite<tk2dSprite>("Stage" + (i + 1), "Stage" + (i + 1) + "_en", ui.levelBtns[i].gameObject);
				ui.levelLockSprites[i] = Sprite<tk2dSlicedSprite>("Lock" + (i + 1), "lock", ui.levelBtns[i].gameObject);
				// Each lock gets a Renderer. Only the endless lock's Renderer is switched off
				// below, so all three level locks start with their renderers on.
				ui.levelLockSprites[i].gameObject.AddComponent<Renderer>();
			}
			ui.endlessBtn = Button("Endless", "levelBtn", menu);
			ui.endlessSprite = Sprite<tk2dSprite>("EndlessSprite", "endless", ui.endlessBtn.gameObject);
			ui.endlessLockSprite = Sprite<tk2dSlicedSprite>("EndlessLock", "lock", ui.endlessBtn.gameObject);
			ui.endlessLockSprite.gameObject.AddComponent<Renderer>();
			ui.endlessLockSprite.GetComponent<Renderer>().enabled = false;
			ui.quitBtn = Button("Quit", "Quit_en", menu);
			// The quit, share and rank sprites are each button's own sprite rather than a child
			// object.
			ui.quitSprite = ui.quitBtn.GetComponent<tk2dSprite>();
			ui.shareBtn = Button("Share", "share_en", menu);
			ui.shareSprite = ui.shareBtn.GetComponent<tk2dSprite>();
			ui.rankBtn = Button("Rank", "rank_en", menu);
			ui.rankSprite = ui.rankBtn.GetComponent<tk2dSprite>();
			ui.shopBtn = Button("Shop", "shop", menu);
			ui.backBtn = Button("Back", "back", menu);
			ui.nameSprite = Sprite<tk2dSprite>("GameName", "gameName_en", menu);
			ui.headSetSprite = Sprite<tk2dSprite>("Splash", "splash_en", menu);

			ui.Mask = Sprite<tk2dSlicedSprite>("Mask", "mask", menu).gameObject;
			ui.Mask.SetActive(false);
			ui.hintBG = Sprite<tk2dSprite>("HintBG", "hintBG", menu).gameObject;
			// The hint's three children are made before hintBG is deactivated, so all of them
			// start inactive in the hierarchy.
			ui.hintBG_pellador = Sprite<tk2dSprite>("HintPellador", "hintBG_pellador", ui.hintBG).gameObject;
			ui.hintSprite = Sprite<tk2dSprite>("HintSprite", "headset", ui.hintBG).gameObject;
			ui.hintTextSprite = Sprite<tk2dSprite>("HintText", "hintText", ui.hintBG).gameObject;
			ui.hintBG.SetActive(false);
			ui.ico = new Texture2D(64, 64);
			ui.bg = Clip("bg");

			GameObject shop = Make("ShopMgr");
			ShopMgr sm = shop.AddComponent<ShopMgr>();
			GameObject panel = Make("ShopPanel", shop);
			sm.shopPanel = panel.transform;
			sm.backBtn = Button("ShopBack", "close", panel);
			sm.shopItems = new tk2dUIItem[4];
			// The prices follow the item index, so Item0 shows "1" and Item3 shows "6".
			string[] prices = { "1", "2", "3", "6" };
			for (int i = 0; i < 4; i++)
			{
				sm.shopItems[i] = Button("Item" + i, "shopItem", panel);
				// The unit icon sits one unit to the left of its item's origin, and the NumText on
				// the next line stays at the origin.
				Sprite<tk2dSprite>("Unit", "unit" + i, sm.shopItems[i].gameObject).transform.localPosition = new Vector3(-1f, 0f, 0f);
				Make("NumText", sm.shopItems[i].gameObject).AddComponent<TextMesh>().text = prices[i];
			}
			sm.mask = Sprite<tk2dSprite>("ShopMask", "mask", panel).gameObject;
			GameObject result = Make("BuyResult", panel);
			sm.buyResultPanel = result.transform;
			sm.buyResultSprite = Sprite<tk2dSprite>("BuyResultSprite", "BuyFail", result);
			sm.buyResultConfirmBtn = Sprite<tk2dSlicedSprite>("BuyConfirm", "btn1", result).gameObject.AddComponent<tk2dUIItem>();
			// Deactivating the result and then the whole panel means a "tap" on any shop button
			// only logs "is inactive" until the panel is switched on again.
			result.SetActive(false);
			panel.SetActive(false);
			// ReviveTimesText is a child of the ShopMgr object, not of the panel, so it stays
			// active while the panel is hidden.
			sm.ReviveTimesText = Make("ReviveTimesText", shop).AddComponent<TextMesh>();
			sm.ReviveTimesText.text = "1";
		}

		public static void BuildGame()
		{
			Debug.Log("BFGame: no script of this scene is in this project (the BF game itself is missing)");
		}
	}
}
