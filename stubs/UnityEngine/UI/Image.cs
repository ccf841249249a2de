// Stand-in for Unity's UI Image: its sprite and fill amount (nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        // Kept within 0..1, as Unity does.
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
}
