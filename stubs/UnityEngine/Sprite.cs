// Stand-in for the Unity engine's Sprite: a named image of one world unit square (blank, nothing drawn).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }   // in pixels of rect
        public float pixelsPerUnit { get; private set; }

        Sprite() { }

        // Blank placeholder of 1x1 unit, as the resource loader makes for a sprite name.
        internal Sprite(string name) : this()
        {
            this.name = name;
            texture = new Texture2D(1, 1) { name = name };
            rect = new Rect(0, 0, 1, 1);
            pivot = new Vector2(0.5f, 0.5f);
            pixelsPerUnit = 1f;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { name = texture != null ? texture.name : "", texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }

        // Local bounds in world units, around the pivot.
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                var center = new Vector3((0.5f - pivot.x / rect.width) * size.x, (0.5f - pivot.y / rect.height) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
