/*
 * Each late frame, rotates this object about z toward target, using the angle between the
 * direction to target and the negative x axis plus offet. Vector2.Angle is unsigned, so the sign
 * is flipped when the target is above. Also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookTarget : MonoBehaviour {

	// Use this for initialization
	private void Start () 
	{
		tra = transform;
	}
    public Transform target;
    public float offet = 6;

	Transform tra;
	// Update is called once per frame
	void LateUpdate () 
	{
        if (target.position.y > tra.position.y)
        {
            tra.rotation = Quaternion.Euler(0, 0, offet - Vector2.Angle(-tra.position + target.position, new Vector2(-1, 0)));
        }
        else
        {
            tra.rotation = Quaternion.Euler(0, 0, offet + Vector2.Angle(-tra.position + target.position, new Vector2(-1, 0)));
        }
	}
}
