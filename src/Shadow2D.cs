/*
 * Places a three-point ground shadow under this object and fades it with height. Each LateUpdate
 * it raycasts from the three makeShadowPoints onto layer, moves shadowPoints to the hits and sets
 * the shadow material's alpha from the middle hit's distance below this object. Start moves the
 * shadow under this object's grandparent, so this object's own transform no longer carries it.
 */
using UnityEngine;

public class Shadow2D :  MonoBehaviour
{
    public LayerMask layer;
    public Transform shadow;
    public Transform[] makeShadowPoints;
    public Transform[] shadowPoints;
    public float maxDistance = 2;

    private Vector3 shadowPosition;

    public float oldAlpha;

    void Awake()
    {
        Destroy(gameObject);
    }
    void Start()
    {
        shadow.parent = transform.parent.parent;
        shadow.gameObject.AddComponent<DestoryWithOther>().obj = this.gameObject;
    }
    void LateUpdate()
    {
        RaycastHit2D hit, hit2, hit3;
        // Points 0 and 1 almost share an x, so the three samples are spread 0.2 to either side of
        // point 1 instead.
        if (Mathf.Abs(makeShadowPoints[0].position.x - makeShadowPoints[1].position.x) < 0.2f)
        {
            shadowPosition = makeShadowPoints[1].position; shadowPosition.x -= 0.2f;
            hit = Physics2D.Raycast(shadowPosition, -Vector2.up, 100, layer);
            hit2 = Physics2D.Raycast(makeShadowPoints[1].position, -Vector2.up, 100, layer);
            shadowPosition = makeShadowPoints[1].position; shadowPosition.x += 0.2f;
            hit3 = Physics2D.Raycast(shadowPosition, -Vector2.up, 100, layer);
            shadowPoints[0].position = hit.point;
            shadowPoints[1].position = hit2.point;
            shadowPoints[2].position = hit3.point;
        }
        else if (makeShadowPoints[2].position.x - makeShadowPoints[0].position.x > 0)
        {
            // Point 2 lies right of point 0. A ray that misses downward is cast again upward to
            // find a surface above the point.
            hit = Physics2D.Raycast(makeShadowPoints[0].position, -Vector2.up, 100, layer);
            if (hit.point == Vector2.zero)
            {
                hit = Physics2D.Raycast(makeShadowPoints[0].position , Vector2.up, 100, layer);
            }
            hit2 = Physics2D.Raycast(makeShadowPoints[1].position, -Vector2.up, 100, layer);
            if (hit2.point == Vector2.zero)
            {
                
                hit2 = Physics2D.Raycast(makeShadowPoints[1].position, Vector2.up, 100, layer);
            }
            hit3 = Physics2D.Raycast(makeShadowPoints[2].position, -Vector2.up, 100, layer);
            if(hit3.point== Vector2.zero)
            {
                
                hit3 = Physics2D.Raycast(makeShadowPoints[2].position, Vector2.up, 100, layer);
            }
        }
        else
        {
            // In the other facing the order is reversed, so hit still comes from the leftmost
            // point and hit3 from the rightmost.
            hit = Physics2D.Raycast(makeShadowPoints[2].position, -Vector2.up, 100, layer);
            if (hit.point == Vector2.zero)
            {
                hit = Physics2D.Raycast(makeShadowPoints[2].position, Vector2.up, 100, layer);
            }
            hit2 = Physics2D.Raycast(makeShadowPoints[1].position, -Vector2.up, 100, layer);
            if (hit2.point == Vector2.zero)
            {
                hit2 = Physics2D.Raycast(makeShadowPoints[1].position, Vector2.up, 100, layer);
            }
            hit3 = Physics2D.Raycast(makeShadowPoints[0].position, -Vector2.up, 100, layer);
            if (hit3.point == Vector2.zero)
            {
                hit3 = Physics2D.Raycast(makeShadowPoints[0].position, Vector2.up, 100, layer);
            }
        }
        // A miss on any sample hides the shadow without moving the points here.
        if (hit.point == Vector2.zero || hit2.point == Vector2.zero || hit3.point == Vector2.zero)
        {
            shadow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        }
        else if (Mathf.Abs(hit2.point.y - hit.point.y) > 1 || Mathf.Abs(hit3.point.y - hit.point.y) > 1)
        {
            // A height change of more than 1 unit across the samples hides the shadow but still
            // moves the points.
            shadow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            shadowPoints[0].position = hit.point;
            shadowPoints[1].position = hit2.point;
            shadowPoints[2].position = hit3.point;
        }
        else
        {
            // Alpha falls linearly as this object rises above the middle hit. Example: height 0.5,
            // maxDistance 2 and oldAlpha 0.8 give (1 - 0.25) * 0.8 = 0.6.
            shadow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, ((1 - ((transform.position.y - hit2.point.y) / maxDistance))) * oldAlpha);
            shadowPoints[0].position = hit.point;
            shadowPoints[1].position = hit2.point;
            shadowPoints[2].position = hit3.point;
        }
    }
}
