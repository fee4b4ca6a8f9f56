/*
 * Builds the gameplay half of "TCSGame". It makes a Game and two input readers that share one
 * TouchButtonController, a ball with its collider and movement parts, a following camera, three
 * factories each given a root and a model, block colours, and a sound manager. Each factory model
 * is built as an inactive child of its factory. TcsLevel is added last, and in its Start it asks
 * the factories for the level's blocks and bar. Make can give an object a RectTransform, which the
 * UI Text and Image children need.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework;
using SnakeBalls;
using UniButton;

namespace Host.Scenes
{
	// "TCSGame", gameplay part: the ball and its steering, the camera, the block, bar and effect pools, colours and sound.
	public static class TcsGameplayScene
	{
		public static void Build()
		{
			// Game first, so that on the first press it starts the ball before GameStick relays the press.
			var game = Make("Game", null).AddComponent<Game>();
			// Game, GameStick and GameSwipe all hold this same TouchButtonController.
			var touch = Make("TouchInput", null).AddComponent<TouchButtonController>();
			game.touchButtonController = touch;
			Make("GameStick", null).AddComponent<GameStick>().touchButtonController = touch;
			Make("GameSwipe", null).AddComponent<GameSwipe>().touchButtonController = touch;

			var ballGo = Make("Ball", null);
			var ball = ballGo.AddComponent<Ball>();
			ball.sphereCollider = ballGo.AddComponent<SphereCollider>();
			ball.movementController = ballGo.AddComponent<Ball_MovementController>();
			// The ball parts point back at the Ball, both from the movement controller and, on the
			// next line, from Ball_Collider.
			ball.movementController.ball = ball;
			ballGo.AddComponent<Ball_Collider>().ball = ball;
			Make("BallManager", null).AddComponent<BallManager>().MainBall = ball;
			Make("BallMovementManager", null).AddComponent<BallMovementManager>();

			var camGo = Make("Camera", null);
			camGo.tag = "MainCamera";
			// The camera starts three units up and ten units back.
			camGo.transform.position = new Vector3(0f, 3f, -10f);
			var cam = camGo.AddComponent<Camera>();
			camGo.AddComponent<CameraFollowController>();
			camGo.AddComponent<CameraAdaptSizeToKeepSameWidth>().cameraComponent = cam;

			var blockFactory = Make("BlockFactory", null).AddComponent<BlockFactory>();
			blockFactory.blocksRoot = Make("Blocks", null).transform;
			// The block model is made as a child of the factory object and left inactive by
			// BlockModel.
			blockFactory.model = BlockModel(blockFactory.gameObject);

			var barFactory = Make("BarFactory", null).AddComponent<BarFactory>();
			barFactory.barsRoot = Make("Bars", null).transform;
			barFactory.model = BarModel(barFactory.gameObject);

			var fxFactory = Make("BlockFxFactory", null).AddComponent<BlockFxFactory>();
			fxFactory.blockFxsRoot = Make("BlockFxs", null).transform;
			var fxGo = Make("BlockFx", fxFactory.gameObject);
			var fx = fxGo.AddComponent<BlockFx>();
			fx.particleSystemComponent = fxGo.AddComponent<ParticleSystem>();
			// The effect's particle system does not loop.
			fx.particleSystemComponent.loop = false;
			fxGo.SetActive(false);
			// The one inactive effect is assigned to both model fields.
			fxFactory.model = fxFactory.blockFxModel = fx;

			// Five colours: green, blue, yellow, orange and red.
			Make("BlockColorManager", null).AddComponent<BlockColorManager>().colors = new[] {
				new Color(0.3f, 0.8f, 0.3f), new Color(0.2f, 0.7f, 0.9f), new Color(0.95f, 0.85f, 0.2f),
				new Color(1f, 0.55f, 0.1f), new Color(0.9f, 0.2f, 0.2f) };

			var sound = Make("SoundManager", null).AddComponent<SoundManager>();
			sound.source = sound.gameObject.AddComponent<AudioSource>();
			sound.bgSource = Make("BgMusic", sound.gameObject).AddComponent<AudioSource>();
			// 441000 samples at 44100 Hz is a ten-second clip, and it loops.
			sound.bgSource.clip = AudioClip.Create("bgMusic", 441000, 1, 44100, false);
			sound.bgSource.loop = true;
			// The sound button: AudioImg is hidden while the sound is off, so the button holds it.
			var audioBtn = Make("AudioBtn", null, true);
			// The button is a TcsStoreScene.Click, so a host "tap" calls sound.Switch through
			// OnPointerClick.
			audioBtn.AddComponent<TcsStoreScene.Click>().onClick = sound.Switch;
			sound.AudioImg = Make("AudioImg", audioBtn, true).AddComponent<Image>();
			// hitSound is 0.1 s (4410 samples) and rewardSound is 0.5 s (22050 samples).
			sound.hitSound = AudioClip.Create("hitSound", 4410, 1, 44100, false);
			sound.rewardSound = AudioClip.Create("rewardSound", 22050, 1, 44100, false);

			Make("Level", null).AddComponent<TcsLevel>();
		}

		static Block BlockModel(GameObject factory)
		{
			var go = Make("Block", factory);
			var block = go.AddComponent<Block>();
			// The text and image children are made with RectTransform, as UI components need.
			block.valueTextComponent = Make("BlockText", go, true).AddComponent<Text>();
			block.colorImage = Make("BlockImage", go, true).AddComponent<Image>();
			block.colorImage.rectTransform.sizeDelta = new Vector2(100f, 100f);
			// The 100×100 image at a 0.01 scale spans one unit.
			block.colorImage.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			block.boxCollider = go.AddComponent<BoxCollider>();
			block.boxCollider.size = new Vector3(100f, 100f, 1f);
			go.AddComponent<Block_Collider>().block = block;
			go.SetActive(false);
			return block;
		}

		static Bar BarModel(GameObject factory)
		{
			var go = Make("Bar", factory);
			var bar = go.AddComponent<Bar>();
			bar.imageRectTransform = (RectTransform)Make("BarImage", go, true).transform;
			bar.imageRectTransform.localScale = new Vector3(0.01f, 0.01f, 1f);
			bar.imageRectTransform.gameObject.AddComponent<Image>();
			// Matches the default Width 0.16 and Height 2.1 as Bar sizes them.
			bar.imageRectTransform.sizeDelta = new Vector2(16f, 252f);
			bar.boxCollider = go.AddComponent<BoxCollider>();
			// The collider uses the same 16 × 252 numbers as the image.
			bar.boxCollider.size = new Vector3(16f, 252f, 1f);
			go.SetActive(false);
			return bar;
		}

		static GameObject Make(string name, GameObject parent, bool rect = false)
		{
			// The rect flag has to be chosen here, at construction. The cast to RectTransform in
			// BarModel fails on an object made without it.
			var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}
	}

	// The level's content, made through the factories once their pools are ready: three blocks above the ball and a bar.
	class TcsLevel : MonoBehaviour
	{
		void Start()
		{
			// The blocks are placed at x -2, 0 and 2 and y 4, with values 3, 2 and 1, so Block1 is
			// at (-2, 4) with value 3.
			for (int i = 0; i < 3; i++)
			{
				var block = BlockFactory.Instance.CreateBlock();
				block.name = "Block" + (i + 1);
				block.transform.localPosition = new Vector3(2f * i - 2f, 4f, 0f);
				block.Value = 3 - i;
			}
			// The bar is placed at (3, 7) and then sized to a width of 0.3 and a height of 3,
			// replacing the model's size.
			var bar = BarFactory.Instance.CreateBar();
			bar.name = "Bar1";
			bar.transform.localPosition = new Vector3(3f, 7f, 0f);
			bar.Width = 0.3f;
			bar.Height = 3f;
		}
	}
}
