// Stand-in for Unity UI's Graphic, MaskableGraphic, Image and RawImage: keep colour, sprite or texture; nothing is drawn.
namespace UnityEngine.UI
{
    public enum ImageType { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

    public class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }
}
