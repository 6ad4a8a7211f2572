// Stand-in for Unity's UI package (UnityEngine.UI): images and texts hold their state; nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public enum FillMethod
        {
            Radial360
        }

        public enum Origin360
        {
            Bottom
        }

        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        public float fillAmount = 1;

        // Blank placeholder art has no pixel size to take.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text;
    }
}
