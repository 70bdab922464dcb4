// Stand-in for the engine's UI ScrollRect: dragging moves the content with the pointer; the horizontal
// normalized position places the content's rectangle within this object's rectangle (the viewport).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        Vector2 pointerStart;
        Vector3 contentStart;

        public float horizontalNormalizedPosition
        {
            get
            {
                Rect v = ((RectTransform)transform).GetWorldRect(), c = content.GetWorldRect();
                if (c.width <= v.width) return v.xMin > c.xMin ? 1f : 0f;
                return (v.xMin - c.xMin) / (c.width - v.width);
            }
            set
            {
                Rect v = ((RectTransform)transform).GetWorldRect(), c = content.GetWorldRect();
                float shift = v.xMin - value * (c.width - v.width) - c.xMin;
                if (Mathf.Abs(shift) > 0.01f) content.position += new Vector3(shift, 0f, 0f); // a NaN value moves nothing
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            pointerStart = eventData.position;
            contentStart = content.position;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (horizontal) content.position = new Vector3(contentStart.x + eventData.position.x - pointerStart.x, content.position.y, content.position.z);
        }
    }
}
