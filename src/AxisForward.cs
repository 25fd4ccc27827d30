/*
 * Each frame, turns this object to face a target, then rolls it about its own Z axis by
 * rotationAdjust degrees. The target is found by name: a child called this object's name plus
 * "Target", or else a sibling with that name.
 */
using UnityEngine;

public class AxisForward : MonoBehaviour
{
    public Transform targetTransform;
    public float rotationAdjust;
    public void Reset(){
        AutoFindTarget();
    }


    [ContextMenu("AutoFindTarget")]
    private void AutoFindTarget(){
        // Transform.Find with a plain name searches only direct children, so the parent lookup
        // below is needed to reach a sibling.
        targetTransform = transform.Find(gameObject.name + "Target");

        if (targetTransform == null && transform.parent != null)
        {
            targetTransform = transform.parent.Find(gameObject.name + "Target");
        }
    }

    [ContextMenu("RenameTarget")]
    private void RenameTarget(){
        if(targetTransform != null){
        targetTransform.name = gameObject.name + "Target";
        }
    }

    void Update(){
        LookForwardWithAxis();
    }

    [ContextMenu("LookForwardWithAxis")]
    public void LookForwardWithAxis(){
        if(targetTransform == null){
            return;
        }
        // The root's up vector is the up hint, so the roll follows the tilt of the whole
        // hierarchy.
        transform.LookAt(targetTransform, transform.root.up);
        transform.Rotate(0, 0, rotationAdjust, Space.Self);
    }
    
}
