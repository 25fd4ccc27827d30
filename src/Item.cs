/*
 * Pickup that reacts when a car or car body collider hits it, ignoring colliders tagged Bullet. A
 * Nos item plays the pickup sound, removes itself and gives the car a small boost of 7. An Add
 * item plays the same sound, spawns a copy of the add prefab as a sibling of the car, hands it to
 * the car as a saw, schedules that copy for removal after itemLiftTime seconds, then removes
 * itself.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
	}

    
    public GameObject add;
    public ItemType itemType = ItemType.Nos;
    /// <summary>
    /// Seconds before DestroyByTime removes the pickup or the spawned saw.
    /// </summary>
    public float itemLiftTime = 10;

    
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (Car.isCarLayer(coll.collider) || Car.isCarBodyLayer(coll.collider))
        { 
            if(coll.gameObject.tag =="Bullet")
                return;
            if (itemType == ItemType.Nos || itemType == ItemType.Add)
            {
                gameObject.AddComponent<DestroyByTime>().destroyTime = itemLiftTime;
                Main.Sington().Play2DSound("getitem");
                if (itemType == ItemType.Nos)
                {
                    GameObject.Destroy(gameObject);
                    InGame.single.CarSmallBoost(7);
                }
                if (itemType == ItemType.Add)
                {
                    GameObject saw = Instantiate(add);
                    saw.name = add.name;
                    saw.transform.parent = InGame.single.car.transform.parent;
                    InGame.single.car.AddSaw(saw.GetComponent<Saw>());
                    saw.AddComponent<DestroyByTime>().destroyTime = itemLiftTime;
                    GameObject.Destroy(gameObject);
                }
            }
        }
    }
}
