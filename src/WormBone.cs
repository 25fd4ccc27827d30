/*
 * Each frame, computes the ground slope from two downward raycasts (one below the object, one at
 * offset) and eases the object's rotation toward it with a Lerp factor of 10 * deltaTime, so bones
 * follow the terrain smoothly.
 */
using UnityEngine;

public class WormBone : MonoBehaviour {
    public LayerMask layer;
    public Vector3 offset = Vector3.zero;
    private void Start () { }
    private void Update () {
        var rayStart = transform.position;
        rayStart.y += offset.y;
        RaycastHit2D groundHit = Physics2D.Raycast (rayStart, -Vector2.up, 1000f, layer);
        RaycastHit2D offsetHit = Physics2D.Raycast (transform.position + offset, -Vector2.up, 100, layer);
        var oldRoation = transform.rotation;
        transform.right = offsetHit.point - groundHit.point;
        var groundRotation = transform.rotation;

        transform.rotation = oldRoation;
        transform.rotation = Quaternion.Lerp (transform.rotation, groundRotation, 10 * Time.deltaTime);
    }
}
