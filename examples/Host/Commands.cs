/*
 * Turns one text line into a host command, delivers what the engine would deliver through Driver,
 * and then lets time pass. Execute splits the line on spaces and switches on the first word. Every
 * command that finishes, apart from an unknown word, then runs 0.1 s of frames, so the next
 * command sees its effects. Objects are looked up through Find, which throws on a missing name.
 * Deliver and the On checks hold back callbacks for inactive objects and for missing or disabled
 * colliders. Show and Describe turn an object's transform, visuals, audio and the public members
 * of its project components into indented text lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	// The typed commands of the host (README), shared with the tests: each delivers what the engine
	// would deliver, then runs 0.1 s of frames.
	public static class Commands
	{
		/// <summary>
		/// Parsing and formatting use the invariant culture so that "0.5" reads as one half on any
		/// machine, including one whose locale uses a comma as the decimal separator.
		/// </summary>
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>
		/// The returned list holds only what should be printed, and only show, scene and an unknown
		/// word add to it. A missing argument makes w[1] throw IndexOutOfRangeException, and
		/// Program catches and prints that message.
		/// </summary>
		public static List<string> Execute(string line)
		{
			var output = new List<string>();
			// RemoveEmptyEntries drops the empty words that repeated spaces would leave, so "tap
			// Hit" gives ["tap", "Hit"].
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "tap": Tap(Find(w[1])); break;
				case "press": Deliver(Find(w[1]), "OnMouseDown"); break;
				case "release": Deliver(Find(w[1]), "OnMouseUp"); break;
				// The key name is parsed without regard to case, so "key space" gives
				// KeyCode.Space, and an unknown name throws ArgumentException.
				case "key": Driver.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "pointer":
					// Only "down" and "move" read the x and y words, and any other second word
					// releases the pointer.
					if (w[1] == "down") Driver.PointerDown(F(w[2]), F(w[3]));
					else if (w[1] == "move") Driver.PointerMove(F(w[2]), F(w[3]));
					else Driver.PointerUp();
					break;
				case "trigger":
					var self = Find(w[1]);
					var c = Find(w[2]).GetComponent<Collider2D>();
					// OnTriggerEnter2D goes to the first object, carrying the second object's
					// collider, and only when both colliders pass On.
					if (On(self.GetComponent<Collider2D>()) && On(c)) Deliver(self, "OnTriggerEnter2D", c);
					break;
				// The exit does not check the colliders, only the active state inside Deliver, so
				// it is sent even when the second object's Collider2D is missing and the argument
				// is null.
				case "untrigger": Deliver(Find(w[1]), "OnTriggerExit2D", Find(w[2]).GetComponent<Collider2D>()); break;
				case "collide":
					// The normal is read only when three numbers follow the two names. "collide
					// Shuttle Floor 0 1 0" has six words and uses (0, 1, 0), while "collide
					// Shuttle Floor" uses Vector3.up.
					Collide(Find(w[1]), Find(w[2]), w.Length > 5 ? new Vector3(F(w[3]), F(w[4]), F(w[5])) : Vector3.up);
					break;
				// The shared 0.1 s below still runs after this, so "wait 1" moves time on by 1.1
				// s.
				case "wait": Driver.Run(F(w[1])); break;
				case "show": output.AddRange(Show(Find(w[1]))); break;
				case "scene": output.Add(Application.loadedLevelName); break;
				// An unknown word returns before the frames run, so time does not move.
				default: output.Add("unknown command: " + w[0]); return output;
			}
			Driver.Run(0.1f);
			return output;
		}

		/// <summary>
		/// Driver.Find's null becomes an ArgumentException naming the object, and Program prints
		/// that message.
		/// </summary>
		public static GameObject Find(string name)
		{
			var go = Driver.Find(name);
			if (go == null) throw new ArgumentException("no object named " + name);
			return go;
		}

		// OnMouseDown then OnMouseUp; a tk2dUIItem's click; an IPointerClickHandler's OnPointerClick.
		public static void Tap(GameObject go)
		{
			// An inactive object gets no message at all, the same as under the engine. This is
			// logged rather than thrown, so the command still goes on to run its frames.
			if (!go.activeInHierarchy) { Debug.Log(go.name + " is inactive"); return; }
			Deliver(go, "OnMouseDown");
			Deliver(go, "OnMouseUp");
			// The tk2dUIItem click is simulated after both mouse messages have been delivered.
			var item = go.GetComponent<tk2dUIItem>();
			if (item != null) item.SimulateClick();
			// Every MonoBehaviour that implements IPointerClickHandler, such as
			// TcsStoreScene.Click, gets a new PointerEventData built with a null event system.
			foreach (var handler in go.GetComponents<MonoBehaviour>().OfType<IPointerClickHandler>())
				handler.OnPointerClick(new PointerEventData(null));
		}

		/// <summary>
		/// The 2D and 3D contacts are checked separately, so a pair of objects that carries both
		/// kinds of collider receives both kinds of message.
		/// </summary>
		public static void Collide(GameObject go, GameObject other, Vector3 normal)
		{
			var c2 = other.GetComponent<Collider2D>();
			if (On(go.GetComponent<Collider2D>()) && On(c2)) Deliver(go, "OnCollisionEnter2D", new Collision2D(c2));
			var c3 = other.GetComponent<Collider>();
			// The 3D path needs both Colliders to pass On. It then sends Enter and Stay back to
			// back, in that order, with the same normal.
			if (!On(go.GetComponent<Collider>()) || !On(c3)) return;
			Deliver(go, "OnCollisionEnter", new Collision(c3, normal));
			Deliver(go, "OnCollisionStay", new Collision(c3, normal));
		}

		// The engine delivers a contact only between enabled colliders on active objects.
		static bool On(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }
		static bool On(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// This is the one gate for every message sent by name, and Driver.Send performs the actual
		/// delivery.
		/// </summary>
		static void Deliver(GameObject go, string method, object arg = null)
		{
			if (!go.activeInHierarchy) { Debug.Log(go.name + " is inactive"); return; }
			Driver.Send(go, method, arg);
		}

		static float F(string s) { return float.Parse(s, Inv); }

		// Active or not, transform, what is shown or playing, and the public state of the project's components.
		public static List<string> Show(GameObject go)
		{
			var t = go.transform;
			// The first line is always there. "active" reflects activeInHierarchy, so it is false
			// whenever any parent is inactive.
			var lines = new List<string> {
				string.Format(Inv, "{0}: active {1}, position {2}, rotation {3}, scale {4}", go.name, go.activeInHierarchy, t.position, t.eulerAngles, t.localScale)
			};
			var sprite = go.GetComponent<tk2dBaseSprite>();
			if (sprite != null) lines.Add("  sprite " + sprite.CurrentSprite.name + ", color " + sprite.color);
			var animator = go.GetComponent<tk2dSpriteAnimator>();
			if (animator != null && animator.Playing) lines.Add("  animation " + animator.CurrentClip.name);
			var mesh = go.GetComponent<TextMesh>();
			if (mesh != null) lines.Add("  text " + mesh.text);
			var text = go.GetComponent<Text>();
			if (text != null) lines.Add("  text " + text.text);
			var image = go.GetComponent<Image>();
			if (image != null) lines.Add("  image " + (image.sprite != null ? image.sprite.name : "none") + ", color " + image.color);
			var renderer = go.GetComponent<Renderer>();
			if (renderer != null) lines.Add("  renderer " + (renderer.enabled ? "on" : "off") + ", color " + renderer.material.color);
			// Each AudioSource gets its own line, and the volume is formatted with the invariant
			// culture.
			foreach (var source in go.GetComponents<AudioSource>())
				lines.Add("  audio " + (source.clip != null ? source.clip.name : "none") + (source.isPlaying ? " playing" : " stopped") + ", volume " + source.volume.ToString(Inv));
			foreach (var c in go.GetComponents<MonoBehaviour>())
			{
				var type = c.GetType();
				// Only components whose assembly is named "Game" are listed, so components from
				// every other assembly are skipped.
				if (type.Assembly.GetName().Name != "Game") continue;
				lines.Add("  " + type.Name + (c.enabled ? "" : " (disabled)"));
				// GetFields with Public | Instance also returns public fields inherited from base
				// classes.
				foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
					lines.Add("    " + f.Name + " = " + Describe(f.GetValue(c)));
				foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					// Indexers are skipped because GetValue would need index arguments. Properties
					// declared outside the component's assembly, such as those inherited from
					// MonoBehaviour, are skipped too.
					if (p.GetIndexParameters().Length > 0 || p.DeclaringType.Assembly != type.Assembly) continue;
					object value;
					// A throwing getter reaches this point wrapped by reflection, so the inner
					// exception's type name is shown, for example "NullReferenceException".
					try { value = p.GetValue(c); } catch (Exception e) { value = e.InnerException != null ? e.InnerException.GetType().Name : e.GetType().Name; }
					lines.Add("    " + p.Name + " = " + Describe(value));
				}
			}
			return lines;
		}

		static string Describe(object value)
		{
			var o = value as UnityEngine.Object;
			// The "is" test comes before the null test. A destroyed UnityEngine.Object is still a
			// non-null reference, but Unity's overloaded == makes it equal null, so it prints
			// "null" instead of its name being read.
			if (value is UnityEngine.Object) return o == null ? "null" : o.name;
			if (value == null) return "null";
			// Strings are handled before IEnumerable because a string is also an enumerable of
			// chars.
			if (value is string) return (string)value;
			var list = value as IEnumerable;
			// Collections are described element by element, recursively, so an int[] { 1, 2 }
			// becomes "[1, 2]" and a nested list becomes nested brackets.
			if (list != null) return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
			return Convert.ToString(value, Inv);
		}
	}
}
