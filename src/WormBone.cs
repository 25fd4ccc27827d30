using UnityEngine;

public class WormBone : MonoBehaviour {
    public LayerMask layer;
    public Vector3 offset = Vector3.zero;
    private void Start () { }
    private void Update () {
        var tp = transform.position;
        tp.y += offset.y;
        RaycastHit2D child = Physics2D.Raycast (tp, -Vector2.up, 1000f, layer);
        RaycastHit2D p = Physics2D.Raycast (transform.position + offset, -Vector2.up, 100, layer);
        var oldRoation = transform.rotation;
        // Points the bone's right axis along the ground, from the hit under itself to the hit
        // under the offset point.
        transform.right = p.point - child.point;
        var dir = transform.rotation;

        transform.rotation = oldRoation;
        // Eases toward the ground angle at a rate of 10*deltaTime per frame, so segments bend
        // smoothly.
        transform.rotation = Quaternion.Lerp (transform.rotation, dir, 10 * Time.deltaTime);
    }
}
