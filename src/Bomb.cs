/*
 * Acts as an explosion: it plays its sound when created and at once hits flying items and eggs
 * within its scaled radius. It sends OnBulletHit to Zombie-layer colliders it touches and destroys
 * itself after lifeTime seconds.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public bool applyHurt = true;
    public string bombSound= "Bomb1";

    public float lifeTime = 0.25f;
    void Start()
    {
        if (!string.IsNullOrEmpty(bombSound))
        {
            Main.Sington().Play2DSound(bombSound);
        }

        CheckOtherItem();

        Invoke("Dispose",lifeTime);
    }

    private void Dispose()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!applyHurt)
        {
            return;
        }
        if (LayerMask.LayerToName(other.gameObject.layer) == "Zombie")
        {
            other.SendMessage("OnBulletHit", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void CheckOtherItem()
    {
        // With applyHurt off the bomb only plays its sound and expires.
        if (!applyHurt)
        {
            return;
        }
        CircleCollider2D circleCollider2D = GetComponent<CircleCollider2D>();
        // Uses the collider radius, or 0.5 without a collider, times the larger of the x and y
        // scales: 0.5 at scale (2, 3) gives 1.5.
        float radius = circleCollider2D != null ? circleCollider2D.radius : 0.5f;
        radius *= Mathf.Max(transform.localScale.y, transform.localScale.x);
        if (Bullet.allFlyItems.Count > 0)
        {
            Bullet.CheckHitFlyItem(transform, radius);
        }

        if (Egg.allEggs.Count > 0)
        {
            Egg.CheckHitEggItem(transform, radius);
        }
    }

}
