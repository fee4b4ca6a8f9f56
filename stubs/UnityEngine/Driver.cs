// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): the driver the host and the tests run it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Driver
	{
		public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
		public static readonly List<string> Log = new List<string>();
		public static bool Quitting { get; internal set; }
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Fresh engine: every object gets OnDisable/OnDestroy and is dropped; prefs (in memory), time, input, log and random seed reset.
		public static void Reset()
		{
			Engine.building = false;
			foreach (var g in Engine.objects.ToArray()) if (g.transform.par == null) Engine.Kill(g);
			Engine.objects.Clear(); Engine.doomed.Clear(); Engine.routines.Clear(); scenes.Clear();
			Engine.scene = ""; Engine.pendingScene = null; Engine.inFixed = false;
			Engine.time = Engine.level = Engine.unscaled = Engine.dt = Engine.fixedAcc = 0; Engine.frames = 0;
			Time.scale = 1; Time.fixedDeltaTime = 0.02f;
			Screen.orientation = ScreenOrientation.LandscapeLeft; Screen.sleepTimeout = SleepTimeout.SystemSetting; Application.runInBackground = false;
			PlayerPrefs.d.Clear(); Input.Clear(true); Log.Clear(); Quitting = false; Random.InitState(0);
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Destroys what DontDestroyOnLoad did not keep, runs the builder, then Awake/OnEnable for what it made.
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered."); return; }
			foreach (var g in Engine.objects.ToArray()) if (g.transform.par == null && !g.keep) Engine.Kill(g);
			Engine.scene = name; Engine.level = 0;
			Engine.building = true;
			try { build(); } finally { Engine.building = false; }
			foreach (var g in Engine.objects.ToArray()) foreach (var c in g.comps.ToArray()) Engine.Refresh(c);
		}

		// Start -> FixedUpdate steps + physics -> Update -> coroutines -> LateUpdate -> end of frame.
		public static void Frame()
		{
			Engine.frames++;
			// Each frame advances time by exactly 1/60 s times Time.scale, unlike Unity, whose
			// deltaTime follows the real frame time; unscaled time always gains 1/60 s.
			Engine.dt = Time.scale / 60.0; Engine.time += Engine.dt; Engine.level += Engine.dt; Engine.unscaled += 1 / 60.0;
			foreach (var c in All()) if (c.on && !c.started && !c.dead) { c.started = true; Engine.Call(c, "Start"); }
			// At Time.scale 1, 1/60 s against 0.02 s gives zero or one step a frame. Unlike
			// Unity's maximumDeltaTime, nothing caps the steps.
			for (Engine.fixedAcc += Engine.dt; Engine.fixedAcc >= Time.fixedDeltaTime - 1e-7; Engine.fixedAcc -= Time.fixedDeltaTime)
			{
				Engine.inFixed = true;
				Each("FixedUpdate");
				foreach (var c in All()) if (c.on && !c.dead) { (c as Rigidbody2D)?.Step(Time.fixedDeltaTime); (c as Rigidbody)?.Step(Time.fixedDeltaTime); }
				Engine.inFixed = false;
			}
			Each("Update");
			foreach (var r in Engine.routines.ToArray()) if (r.frame != Engine.frames) r.Step();
			Engine.routines.RemoveAll(r => r.done);
			Each("LateUpdate");
			Engine.KillQueued();
			if (Engine.pendingScene != null) { var s = Engine.pendingScene; Engine.pendingScene = null; LoadScene(s); }
			Input.Clear(false);
		}

		static Component[] All() => Engine.objects.SelectMany(g => g.comps).ToArray();
		static void Each(string m) { foreach (var c in All()) if (c.started && c.on && !c.dead) Engine.Call(c, m); }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !Quitting; i--) Frame();
		}

		public static void PressKey(KeyCode key) => Input.keys.Add(key);
		public static void PointerDown(float x, float y) { Input.mousePosition = new Vector3(x, y); Input.held = Input.down = true; }
		public static void PointerMove(float x, float y) => Input.mousePosition = new Vector3(x, y);
		public static void PointerUp() { Input.held = false; Input.up = true; }
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => !g.dead && g.name == name);
		public static void Send(GameObject go, string method, object arg = null) => go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		public static void LoadPrefs() => PlayerPrefs.Load();
	}
}
