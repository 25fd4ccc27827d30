/*
 * Holds a wheel's WheelJoint2D motor and collider. The motor settings are copied from a joint,
 * edited, and assigned back. Friction is changed by swapping in a new physics material, and a
 * linear speed is turned into a target motor speed.
 */
using UnityEngine;

public class Wheel: MonoBehaviour {
	
	public bool isMoto;
	public JointMotor2D moto;
	public WheelJoint2D wheelJoint;
	private CircleCollider2D _circleCollider;
	public CircleCollider2D circleCollider
	{
		get
		{
			if (_circleCollider == null)
			{
				_circleCollider = gameObject.GetComponent<CircleCollider2D>();
			}
			return _circleCollider;
		}
	}

	public float needMotoSpeed;
	public int motoDir;
	void Start () {
	}

	/// <summary>
	/// This must run before SetMoto, which writes through wheelJoint. isMoto is only ever set to
	/// true here and is never cleared.
	/// </summary>
	public void GetDataWithWheelJoint(WheelJoint2D joint) {
		moto = joint.motor;
		wheelJoint = joint;
		if (joint.useMotor)
			isMoto = true;
	}

	public void SetMoto(float force, float speed) {
		moto.maxMotorTorque = force;
		moto.motorSpeed = speed;
		// JointMotor2D is a struct, so the edited copy has to be assigned back for the joint to
		// change.
		wheelJoint.motor = moto;
	}
	
	public void SetFriction(float friction)
	{
		// Each call creates a new material, with bounciness always 0.
		PhysicsMaterial2D pm = new PhysicsMaterial2D();
		pm.friction = friction;
		pm.bounciness = 0f;
		circleCollider.sharedMaterial = pm;

		//Force Update
		circleCollider.enabled = false;
		circleCollider.enabled = true;
		
	}

	public void SetMotoBySpeed(float speed) {
		// For example, a radius of 0.5 and a speed of 10 give 10 / 0.0086875 ≈ 1151.
		needMotoSpeed = speed / (circleCollider.radius * 0.017375f);
	}
}
