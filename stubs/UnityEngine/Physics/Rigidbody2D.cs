// Stand-in for the Unity engine: Rigidbody2D and its enums, PhysicsMaterial2D.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction { get; set; } = 0.4f;
        public float bounciness { get; set; }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing in this stub moves the body by its velocity, gravityScale or drag, unlike
        /// Unity's physics step.
        /// </summary>
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        internal Vector2 standInForce;
        internal float standInTorque, standInAngularImpulse;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { Vector3 e = transform.eulerAngles; transform.rotation = Quaternion.Euler(e.x, e.y, value); }
        }

        public void MovePosition(Vector2 p)
        {
            position = p;
        }

        public void MoveRotation(float angle)
        {
            rotation = angle;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / Mathf.Max(mass, 0.0001f);
            }
            else
            {
                // Force mode only adds to standInForce and never changes velocity, unlike Unity.
                standInForce += force;
            }
        }

        /// <summary>
        /// Neither mode changes angularVelocity in this stub, unlike Unity.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                standInAngularImpulse += torque;
            }
            else
            {
                standInTorque += torque;
            }
        }
    }
}
