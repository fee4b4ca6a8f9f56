// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): audio, particles, renderers, assets, Resources, attributes.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Silent: tracks what would play, in unscaled time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true;
		public AudioClip lastOneShot;
		public int oneShotCount;
		bool playing; double start;
		public bool isPlaying => playing && clip != null && (loop || Engine.unscaled - start < clip.length);
		public float time => isPlaying ? (float)(Engine.unscaled - start) % Math.Max(clip.length, 1e-6f) : 0;
		public void Play() { if (!isActiveAndEnabled) return; playing = true; start = Engine.unscaled; }
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip c) { lastOneShot = c; oneShotCount++; }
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
		void OnEnable() => since = Engine.time;
	}

	public class Material : Object { public Color color = Color.white; }
	public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class Texture2D : Object
	{
		public int width, height;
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

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
		public override string ToString() => text;
	}

	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class Animator : Behaviour { }

	// Files under <app folder>/Resources: text -> TextAsset, sound -> 1 s AudioClip.
	// A Sprite load of a missing file gives a blank placeholder named after the path; any other missing load gives null.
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
			Object o = ext == ".txt" ? new TextAsset(File.ReadAllText(f)) { name = n } : ext == ".wav" ? AudioClip.Create(n, 44100, 1, 44100, false) : null;
			if (o != null && (type == null || type.IsInstanceOfType(o)) || type == null) return o;
			return type == typeof(Sprite) ? new Sprite { name = path } : null;
		}
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class SelectionBase : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
