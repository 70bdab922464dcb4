// Stand-in for the engine's UnityEngine.EventSystems: the UI base behaviour, the event system with its
// pointer raycast over UI rectangles, the event data and the handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        // Hits are enabled Graphics and Selectables on active objects whose world rectangle holds the
        // pointer; the one drawn last (later in the hierarchy) comes first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new HashSet<Transform>();
            var roots = new List<Transform>();
            foreach (var b in FindObjectsOfType<UIBehaviour>())
            {
                var rt = b.transform as RectTransform;
                if (!(b is UI.Graphic || b is UI.Selectable) || !b.enabled || !b.gameObject.activeInHierarchy || rt == null || !rt.GetWorldRect().Contains(eventData.position)) continue;
                hits.Add(rt);
                Transform root = rt;
                while (root.parent != null) root = root.parent;
                if (!roots.Contains(root)) roots.Add(root);
            }
            var order = new List<Transform>();
            foreach (var r in roots) Walk(r, hits, order);
            for (int i = order.Count - 1; i >= 0; i--) raycastResults.Add(new RaycastResult { gameObject = order[i].gameObject });
        }

        static void Walk(Transform t, HashSet<Transform> hits, List<Transform> order)
        {
            if (hits.Contains(t)) order.Add(t);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), hits, order);
        }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
