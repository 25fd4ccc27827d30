/*
 * On contact with the Road layer, spawns a randomly scaled blood prefab at the first contact
 * point, parented under BgCtrl.otherParents.
 */
using UnityEngine;

public class BloodMaker : MonoBehaviour
{
	public GameObject blood;
	public int times = 3;

	void Start()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// The guard only stops at times < 0, so with times = 3 splats are made at 3, 2, 1 and 0,
		// four in all.
		if (times < 0)
		{
			return;
		}
		if (LayerMask.LayerToName(coll.gameObject.layer) == "Road")
		{
			GameObject go = Instantiate(blood, coll.contacts[0].point, Quaternion.Euler(0, 0, 0));
			go.transform.localScale = Vector3.one * Random.Range(0.1f, 1f);
			go.transform.parent = BgCtrl.otherParents;
			times --;
		}
	}
}
