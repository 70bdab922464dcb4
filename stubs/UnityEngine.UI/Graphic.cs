// Stand-in for the engine's UI graphics (UnityEngine.UI Graphic, Text, Image): plain values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public void SetAllDirty() { } // nothing is drawn, so nothing to rebuild
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float _fillAmount = 1f;

        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }
}
