/*
 * Drives the TCSGame scene through text commands and single frames, then checks the ball, camera,
 * blocks, bars, sound switch and swipe input against fixed numbers. Each test loads the scene
 * afresh on a reset engine. Most tests send "pointer down" before anything else, because the game
 * only starts on the first press. Coins, hit counts and sound calls are read back from PrefData
 * and SoundManager after each simulated collision.
 */
using System;
using GameFramework;
using Host;
using SnakeBalls;
using UnityEngine;
using Xunit;

public class TcsGameplayTests : TestBase
{
	public TcsGameplayTests()
	{
		// GameStick.onDown is static, so it is cleared here to keep handlers from an earlier
		// test's scene from running in this one.
		GameStick.onDown = null;
	}

	GameObject Ball { get { return Commands.Find("Ball"); } }
	Block Block(string name) { return Commands.Find(name).GetComponent<Block>(); }

	/// <summary>
	/// Passes when actual lies within tolerance of expected, both ends included.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.05f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	[Fact]
	public void Steering_RisesAfterThePressAndFollowsTheDragInCentimetres()
	{
		Load("TCSGame");
		Do("wait 0.5");
		Assert.False(Game.Instance.IsGameStarted);
		Assert.Equal(0f, Ball.transform.position.y);

		// Before the press the ball stays at y 0 and the game is not started.
		Do("pointer down 960 300");
		Do("wait 1");
		Assert.True(Game.Instance.IsGameStarted);
		Near(5f, Ball.GetComponent<Ball_MovementController>().VerticalVelocity);
		Assert.True(Ball.transform.position.y > 3f);

		// 326 px at the default 326 dpi is 2.54 cm, one world unit a centimetre.
		Do("pointer move 1286 300");
		Do("wait 0.5");
		// The drag is 1286 - 960 = 326 px, so the ball's x is expected near 2.54.
		Near(2.54f, Ball.transform.position.x);

		Do("pointer up");
		// After release the ball should hold its x: over 0.5 s it may drift no more than 0.001.
		var x = Ball.transform.position.x;
		Do("wait 0.5");
		Near(x, Ball.transform.position.x, 0.001f);
	}

	[Fact]
	public void Camera_FollowsTheBallUpNeverDownAndKeepsTheWidth()
	{
		Load("TCSGame");
		var cam = Commands.Find("Camera");
		// Keeps a visible width of 10.8 units: half of 10.8 × 1080 / 1920 is an orthographic size
		// of 3.0375.
		Near(0.5f * 10.8f * 1080f / 1920f, cam.GetComponent<Camera>().orthographicSize, 0.001f);
		Do("pointer down 960 300");
		Do("wait 3");
		Assert.True(cam.transform.position.y > 10f);

		var y = cam.transform.position.y;
		// Moves the ball far below the camera to check that the camera never follows it downward.
		Ball.GetComponent<Ball_MovementController>().Position_Physical = new Vector3(0f, -20f, 0f);
		Do("wait 1");
		var y2 = cam.transform.position.y;
		Assert.True(y2 >= y);
		Do("wait 1");
		// Once the ball has dropped, the camera's y should stay exactly the same.
		Assert.Equal(y2, cam.transform.position.y);
	}

	[Fact]
	public void Blocks_ShowTheirValueLoseItOnHitsAndGoBackToThePool()
	{
		Load("TCSGame");
		var colors = BlockColorManager.Instance.colors;
		var block = Block("Block1");
		Assert.Equal("3", block.valueTextComponent.text);
		// A value of 3 uses colors[2], so the colour index is the value minus one.
		Assert.Equal(colors[2], block.colorImage.color);
		var sound = SoundManager.Instance;
		int coins = PrefData.GetCoins();

		// The ball's collider is off until the first press starts the game.
		Do("wait 0.5");
		Do("collide Block1 Ball 0 1 0");
		// Before the press this collision is ignored and the value stays at 3.
		Assert.Equal(3, block.Value);
		Do("pointer down 960 300");
		Do("collide Block1 Ball 0 1 0");
		Assert.Equal("2", block.valueTextComponent.text);
		Assert.Equal(colors[1], block.colorImage.color);
		// Right after a hit the colour image is scaled up, and over 0.3 s it shrinks back to a
		// scale of 0.01.
		Assert.True(block.colorImage.transform.localScale.x > 0.01f);
		Assert.Equal(1, sound.source.oneShotCount);
		Assert.Same(sound.hitSound, sound.source.lastOneShot);
		// Each counted hit adds one coin.
		Assert.Equal(coins + 1, PrefData.GetCoins());
		Do("wait 0.3");
		Near(0.01f, block.colorImage.transform.localScale.x, 0.00001f);

		Do("collide Block1 Ball 0 1 0");
		Do("collide Block1 Ball 0 1 0");
		// The third hit takes the value from 1 to 0, which deactivates the block and brings the
		// coin total to three more than at the start.
		Assert.False(block.gameObject.activeSelf);
		Assert.Equal(coins + 3, PrefData.GetCoins());
		var fx = Commands.Find("BlockFx(Clone)");
		Assert.True(fx.activeSelf);
		Assert.Equal(new Vector3(-2f, 4f, -1f), fx.transform.position);
		Do("wait 1");
		Assert.False(fx.activeSelf);

		// A deactivated block is handed out again by the pool's next CreateBlock call.
		Assert.Same(block, BlockFactory.Instance.CreateBlock());
		Do("collide Block3 Ball 0 1 0");
		Assert.False(Commands.Find("Block3").activeSelf);
		// The same effect object is reused for the next block that breaks.
		Assert.True(fx.activeSelf);

		var bar = Commands.Find("Bar1").GetComponent<Bar>();
		// Checks the bar's 30 by 360 image and that its collider matches the 360 height, then that
		// a returned bar comes back from the pool.
		Near(30f, bar.imageRectTransform.sizeDelta.x, 0.01f);
		Near(360f, bar.imageRectTransform.sizeDelta.y, 0.01f);
		Near(360f, bar.boxCollider.size.y, 0.01f);
		bar.DestroyPoolInstance();
		Assert.Same(bar, BarFactory.Instance.CreateBar());
	}

	[Fact]
	public void Sound_SwitchTogglesSavesAndIsReadBackAtTheNextStart()
	{
		Load("TCSGame");
		var sound = SoundManager.Instance;
		Assert.Equal(1f, sound.source.volume);
		Assert.Equal(0.4f, sound.bgSource.volume);

		Do("tap AudioBtn");
		Assert.Equal(0f, sound.source.volume);
		Assert.Equal(0f, sound.bgSource.volume);
		Assert.False(sound.AudioImg.gameObject.activeSelf);
		// Turning sound off sets both volumes to 0 and stores "close" under AudioState.
		Assert.Equal("close", PlayerPrefs.GetString("AudioState"));

		// The host saves the prefs when it ends; the next start reads them.
		PlayerPrefs.Save();
		// Restarts the engine on the same data path and reloads the saved prefs, which stands in
		// for a fresh launch of the game.
		var path = Driver.DataPath;
		Driver.Reset();
		Driver.DataPath = path;
		Driver.LoadPrefs();
		SceneList.Register("badminton");
		Load("TCSGame");
		sound = SoundManager.Instance;
		Assert.Equal(0f, sound.source.volume);
		Assert.False(sound.AudioImg.gameObject.activeSelf);

		Do("tap AudioBtn");
		Assert.Equal(1f, sound.source.volume);
		Assert.Equal(0.4f, sound.bgSource.volume);
		Assert.True(sound.AudioImg.gameObject.activeSelf);
		// Clears the saved prefs so the closed sound state does not carry over into later runs.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	[Theory]
	[InlineData(0.6f, 0.8f, true)]
	[InlineData(0.8f, 0.6f, false)]
	public void Blocks_CountOnlyContactsFromBelow(float nx, float ny, bool hits)
	{
		Load("TCSGame");
		Do("pointer down 960 300");
		int coins = PrefData.GetCoins();
		Commands.Collide(Commands.Find("Block1"), Ball, new Vector3(nx, ny, 0f));
		// With normal (0.6, 0.8) the y part is larger and the contact counts; with (0.8, 0.6) it
		// does not count, and value, sound and coins stay unchanged.
		Assert.Equal(hits ? 2 : 3, Block("Block1").Value);
		Assert.Equal(hits ? 1 : 0, SoundManager.Instance.source.oneShotCount);
		Assert.Equal(coins + (hits ? 1 : 0), PrefData.GetCoins());
	}

	[Fact]
	public void Ball_HitsOnceAnIntervalWhileHeldAgainstABlock()
	{
		Load("TCSGame");
		Do("pointer down 960 300");
		// A 0.5 s interval between hits while the ball stays in contact with the same block.
		Ball.GetComponent<Ball>().hitInterval = 0.5f;
		// Each collide is an enter and a stay: one hit.
		Do("collide Block1 Ball 0 1 0");
		Assert.Equal(2, Block("Block1").Value);
		Do("collide Block1 Ball 0 1 0");
		// A second collide right after the first falls inside the interval and does not change the
		// value.
		Assert.Equal(2, Block("Block1").Value);
		Do("wait 0.4");
		Do("collide Block1 Ball 0 1 0");
		Assert.Equal(1, Block("Block1").Value);
		Assert.Equal(2, SoundManager.Instance.source.oneShotCount);
	}

	[Theory]
	[InlineData(false, 1500f, 4f)]
	[InlineData(true, 326f, 4f)]
	public void Steering_StaysWithinTheAmplitude(bool normalStick, float drag, float edge)
	{
		Load("TCSGame");
		BallMovementManager.Instance.normalStickControl = normalStick;
		Do("pointer down 960 300");
		// With normalStick false, a 1500 px drag would be about 11.7 cm, so x is expected to stop
		// at the edge of 4.
		Do("pointer move " + (960 + (int)drag) + " 300");
		float max = 0f;
		// Runs 180 frames and records the largest |x| seen, so an overshoot past 4 would be caught
		// even if the ball settles back.
		for (int i = 0; i < 180; i++)
		{
			Driver.Frame();
			max = Math.Max(max, Math.Abs(Ball.transform.position.x));
		}
		Assert.True(max <= 4.001f, "max " + max);
		Near(edge, Ball.transform.position.x);
	}

	[Theory]
	[InlineData(300f, 100f, 1f, 0f)]
	[InlineData(60f, 80f, 0f, 1f)]
	[InlineData(100f, 100f, 0f, 1f)]
	public void Swipe_SnapsToTheDominantAxisAndDrivesTheBall(float dx, float dy, float ex, float ey)
	{
		Load("TCSGame");
		BallMovementManager.Instance.useSwipe = true;
		Do("pointer down 960 300");
		Do("pointer move " + (960 + (int)dx) + " " + (300 + (int)dy));
		var expected = new Vector3(ex, ey, 0f);
		Assert.Equal(expected, GameSwipe.Instance.CurrentDirection);
		// The ball's velocity is the snapped direction times 5.
		Assert.Equal(expected * 5f, Ball.GetComponent<Ball_MovementController>().rigidbodyComponent.velocity);
	}
}
