// Stand-in for the Unity engine's UI and event system: only the members the game's scripts call.
// Nothing is drawn; the host sets what is under the pointer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Button : Component { }

    public enum CanvasUpdate { Prelayout }

    public class ScrollRect : Component
    {
        public void Rebuild(CanvasUpdate executing) { } // no layout is drawn
    }

    public class HorizontalLayoutGroup : Component
    {
        public float spacing;
        public RectOffset padding = new RectOffset();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public List<GameObject> hovered = new List<GameObject>(); // under the pointer, front first; set by the host
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // The active objects under the pointer, in order.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) =>
            raycastResults.AddRange(eventData.hovered.Where(g => g.activeInHierarchy).Select(g => new RaycastResult { gameObject = g }));
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
