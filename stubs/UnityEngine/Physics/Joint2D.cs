// Stand-in for the Unity engine: 2D joints (held rigidly at their anchors; motors spin the connected body).
namespace UnityEngine
{
    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public abstract class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public abstract class AnchoredJoint2D : Joint2D
    {
        internal bool standInConfigured;
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useMotor { get; set; }
        public JointMotor2D motor { get; set; }
    }

    /// <summary>
    /// There is no suspension here: the wheel stays pinned at its anchor like a hinge, unlike
    /// Unity, where a spring lets it slide along an axis.
    /// </summary>
    public class WheelJoint2D : AnchoredJoint2D
    {
        public bool useMotor { get; set; }
        public JointMotor2D motor { get; set; }
    }
}
