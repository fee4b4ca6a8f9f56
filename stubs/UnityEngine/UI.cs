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
	public class PointerEventData { public PointerEventData(EventSystem eventSystem) { } }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Assertions
{
	public static class Assert { }
}
