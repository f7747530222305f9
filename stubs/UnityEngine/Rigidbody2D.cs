// Stand-in for the Unity engine's Rigidbody2D: keeps its settings and velocity; no simulation moves the body.
namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool freezeRotation;
        public RigidbodyType2D bodyType;
        public Vector2 centerOfMass;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position { get { return transform.position; } }
        public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        // A force acts for one physics step (velocity += F / m * dt); an impulse at once (velocity += F / m).
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
    }
}
