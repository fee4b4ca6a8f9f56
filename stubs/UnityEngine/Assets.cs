// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): audio, particles, renderers, assets, Resources, attributes.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length; public int samples, channels, frequency;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
	}

	// Silent: tracks what would play, in unscaled time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public AudioClip lastOneShot;
		public int oneShotCount;
		bool playing; double start;
		public bool isPlaying => playing && clip != null && (loop || Engine.unscaled - start < clip.length);
		public float time { get => isPlaying ? (float)(Engine.unscaled - start) % Math.Max(clip.length, 1e-6f) : 0; set => start = Engine.unscaled - value; }
		public void Play() { if (!isActiveAndEnabled) return; playing = true; start = Engine.unscaled; }
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; oneShotCount++; }
		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() => playing = false;
	}

	// IsAlive: true while emitting and looping, else until `lifetime` seconds after activation or after emission stopped.
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float lifetime = 1f;
		bool emit = true; double since;
		public bool enableEmission { get => emit; set { if (emit && !value) since = Engine.time; emit = value; } }
		public bool IsAlive() => emit && loop || Engine.time - since < lifetime;
		public void Play() { emit = true; since = Engine.time; }
		public void Stop() => enableEmission = false;
		void OnEnable() => since = Engine.time;
	}

	public class Material : Object { public Color color = Color.white; }
	public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// A blank white image as real JPEG bytes.
		public byte[] EncodeToJPG(int quality = 75)
		{
			var data = Enumerable.Repeat((byte)255, width * height * 4).ToArray();
			using var ms = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WriteJpg(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
			return ms.ToArray();
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture; public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
		public override string ToString() => text;
	}

	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class Animator : Behaviour
	{
		public string state, lastTrigger;
		public float speed = 1;
		public void Play(string s) => state = s;
		public void SetTrigger(string t) => lastTrigger = t;
	}

	// Files under <app folder>/Resources: text -> TextAsset, sound -> 1 s AudioClip, image -> Texture2D/Sprite.
	// A typed load of a missing file gives a blank placeholder named after the path; an untyped one gives null.
	public static class Resources
	{
		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var dir = Path.GetDirectoryName(full);
			var f = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			string n = Path.GetFileName(path), ext = Path.GetExtension(f ?? "").ToLowerInvariant();
			Object o = null;
			if (new[] { ".txt", ".json", ".csv", ".bytes", ".xml" }.Contains(ext)) o = new TextAsset(File.ReadAllText(f)) { name = n };
			else if (new[] { ".wav", ".mp3", ".ogg" }.Contains(ext)) o = Clip(n);
			else if (ext == ".png" || ext == ".jpg") o = type == typeof(Sprite) ? Sprite(n) : new Texture2D(16, 16) { name = n };
			if (o != null && (type == null || type.IsInstanceOfType(o)) || type == null) return o;
			return type == typeof(Sprite) ? Sprite(path) : type == typeof(AudioClip) ? Clip(path) : type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(16, 16) { name = path }
				: type == typeof(TextAsset) ? new TextAsset("") { name = path } : null;
		}
		static AudioClip Clip(string n) => AudioClip.Create(n, 44100, 1, 44100, false);
		static Sprite Sprite(string n) { var s = UnityEngine.Sprite.Create(new Texture2D(16, 16) { name = n }, new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f)); s.name = n; return s; }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class SelectionBase : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
