// Stand-in for the Unity engine's renderers: keep what would be drawn (sprite, colour, order); nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        // Bounds of what is drawn in its own space; a unit square unless a subclass knows better.
        internal virtual Bounds localBounds { get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); } }

        // World-space box around the local bounds as placed by the transform.
        public Bounds bounds
        {
            get
            {
                Bounds l = localBounds;
                Bounds w = new Bounds(transform.TransformPoint(l.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    w.Encapsulate(transform.TransformPoint(l.center + Vector3.Scale(l.extents,
                        new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return w;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;

        internal override Bounds localBounds { get { return sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.zero); } }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class ParticleSystemRenderer : Renderer { }
}
