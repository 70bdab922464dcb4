// Stand-in for the engine's UI layout groups (UnityEngine.UI HorizontalLayoutGroup, VerticalLayoutGroup): every
// frame the active children are lined up by their sizes plus the spacing, from the left or the top edge, centred across.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing;
        protected bool vertical;

        void LateUpdate()
        {
            RectTransform list = (RectTransform)transform;
            Vector2 size = list.sizeDelta, centre = Vector2.Scale(size, new Vector2(0.5f, 0.5f) - list.pivot);
            float along = 0f;
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform rect = transform.GetChild(i) as RectTransform;
                if (rect == null || !rect.gameObject.activeInHierarchy) continue;
                Vector2 s = rect.sizeDelta, p = centre + Vector2.Scale(s, rect.pivot - new Vector2(0.5f, 0.5f));
                rect.anchoredPosition = vertical ? new Vector2(p.x, p.y + (size.y - s.y) / 2f - along) : new Vector2(p.x - (size.x - s.x) / 2f + along, p.y);
                along += (vertical ? s.y : s.x) + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public VerticalLayoutGroup() { vertical = true; }
    }
}
