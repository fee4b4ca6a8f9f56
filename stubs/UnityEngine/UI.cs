// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): UI, event system and assertion types.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { go.ToRect(); return (RectTransform)transform; } }
	}
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
	public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool c, string message = null) { if (!c) Debug.LogError("Assertion failed. " + message); }
		public static void IsNotNull(object o, string message = null) => IsTrue(o != null && !(o is Object u && u == null), message);
	}
}
