/*
 * In every LateUpdate, including in the editor because of ExecuteInEditMode, turns this object
 * about Z to aim at target, shifted by offet degrees. It then places the object distance units
 * from target. If target or distanceTarget is missing, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class HandJoint : MonoBehaviour
{
    public Transform target;
    public Transform distanceTarget;
    public float offet=6;
    public float distance = 1;
    Transform tra;
    void Start()
    {
        tra = transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {

        if (!target)
            return;
        if (!distanceTarget)
            return;

        // Vector2.Angle is unsigned (0 to 180), so the height of target picks the sign: target
        // above gives offet minus the angle, otherwise offet plus it.
        if (target.position.y>tra.position.y)
            tra.rotation = Quaternion.Euler(0, 0, offet - Vector2.Angle(-tra.position + target.position, new Vector2(-1, 0)));
        else
            tra.rotation = Quaternion.Euler(0, 0, offet + Vector2.Angle(-tra.position + target.position, new Vector2(-1, 0)));

        // New position is target plus distance along the unit direction from distanceTarget to
        // this object's current position.
        transform.position =(transform.position- distanceTarget.transform.position).normalized*distance+target.position;
    }
}
