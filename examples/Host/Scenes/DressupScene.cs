using UnityEngine;

namespace Host.Scenes
{
	// Scene "start" in dressup mode: the dress-up start screen with its menu, audio icon, dialogue box and item buttons.
	public static class DressupScene
	{
		public static void Build()
		{
			// Main camera: audio icon, background music, dialogue box and its button.
			var cam = Make("Camera", null);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dCamera>();
			var musicIcon = Make("MusicIcon", cam);
			musicIcon.AddComponent<tk2dSlicedSprite>().SetSprite("off");
			var musicItem = musicIcon.AddComponent<tk2dUIItem>();
			musicItem.OnClick += () => cam.SendMessage("CheckSound");
			musicItem.OnClick += () => cam.SendMessage("SoundSwitch");
			var box = Make("DialogueBox", null);
			box.AddComponent<tk2dSprite>().SetSprite("dialoguebox");
			box.transform.position = new Vector3(450, 190, -2);
			var sjg = Make("SjgButton", cam);
			sjg.AddComponent<BoxCollider>();
			sjg.AddComponent<tk2dUIItem>().OnClick += () => cam.SendMessage("presssjg");
			var camCtrl = cam.AddComponent<CameraControllerNuanNuan>();
			camCtrl.bgmusicpic = musicIcon;
			camCtrl.bgmusic = AudioClip.Create("bgmusic", 44100 * 60, 1, 44100, false);
			camCtrl.dialoguebox = box;
			camCtrl.sjgbtn = sjg;

			// The dress-up itself, hidden by begin until the start button is pressed.
			var goodSprites = Make("GoodSprites", null);
			goodSprites.AddComponent<tk2dSprite>().SetSprite("doll");
			var gamemanager = Make("Gamemanager", null);
			// A few item buttons; each sends its own press handler (Hair1 presshair1).
			foreach (var name in new[] { "Hair1", "Sy2", "Xia3", "Dr4", "Xz9", "Or1", "Out6", "Sock8" })
			{
				var item = Make(name, gamemanager);
				item.AddComponent<BoxCollider>();
				item.AddComponent<tk2dUIItem>().OnClick += () => item.SendMessage("press" + name.ToLower());
				var worn = Make(name + "Sprite", item);
				worn.AddComponent<tk2dSprite>().SetSprite(name.ToLower());
				worn.SetActive(false);
				var goods = item.AddComponent<goodsmanager>();
				goods.goodSprite = worn;
				goods.puton = AudioClip.Create("puton", 22050, 1, 44100, false);
			}

			// Start screen: start button, star, titles and the black cover it fades.
			var start = Make("Begin", null);
			var startBtn = Make("StartButton", start);
			var startPic = Make("StartButtonPic", startBtn);
			startPic.AddComponent<tk2dSlicedSprite>().SetSprite("xs_ks_up");
			var star = Make("Star", start);
			star.AddComponent<tk2dSprite>().SetSprite("star");
			var title = Make("Title", start);
			title.AddComponent<tk2dSprite>().SetSprite("title");
			var title2 = Make("Title2", start);
			title2.AddComponent<tk2dSprite>().SetSprite("title2");
			var black = Make("BlackCover", start);
			black.AddComponent<tk2dSprite>().SetSprite("blackbg");
			black.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);

			// Menu: its own object is both the shown/hidden buttons (btns) and begin's buttonGo.
			var menu = Make("Menu", null);
			var menuCtrl = menu.AddComponent<ButtonControllerNuan>();
			menuCtrl.startGame = Make("StartGame", menu).AddComponent<tk2dUIItem>();
			menuCtrl.tanChiSheGame = Make("TanChiShe", menu).AddComponent<tk2dUIItem>();
			menuCtrl.baFenGame = Make("BaFen", menu).AddComponent<tk2dUIItem>();
			menuCtrl.btns = menu;
			menuCtrl.starGo = star;
			menuCtrl.titleGo = title;
			menuCtrl.title2Go = title2;
			menuCtrl.startGameGo = startBtn;

			var b = start.AddComponent<begin>();
			b.goodSprites = goodSprites;
			b.Gamemanager = gamemanager;
			b.blackbg = black;
			b.startbtn = startBtn;
			b.startbtnpic = startPic;
			b.star = star;
			b.buttonGo = menu;
		}

		static GameObject Make(string name, GameObject parent)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
