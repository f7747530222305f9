// Stand-in for the Unity engine's Ray: an origin and a normalised direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 originField, directionField;

        public Ray(Vector3 origin, Vector3 direction) { originField = origin; directionField = direction.normalized; }

        public Vector3 origin { get { return originField; } set { originField = value; } }
        public Vector3 direction { get { return directionField; } set { directionField = value.normalized; } }
        public Vector3 GetPoint(float distance) { return originField + directionField * distance; }

        public override string ToString() { return "Origin: " + originField + ", Dir: " + directionField; }
    }
}
