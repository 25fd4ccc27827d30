/*
 * Moves the object and its children to the OnlyWithRoad layer after a delay or when a
 * Bullet-tagged object hits it; every bullet hit also leaves a blood splat.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour
{
	public bool canshot = true;
	public GameObject shotBlood;

	void Start()
	{
	}

	public void StartChangeLayer(float time)
	{
		Invoke("Change", time);
	}

	void Change()
	{
		LANVOZATool.SetLayerWithChild(gameObject, LayerMask.NameToLayer("OnlyWithRoad"));
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Bullet")
		{
			if (canshot)
			{
				// The parent must have a ZombieDoll, or this throws.
				transform.parent.GetComponent<ZombieDoll>().SetCanNotShot();
				Change();
			}
			GameObject blood = Instantiate(shotBlood, coll.contacts[0].point, Quaternion.Euler(0,0,0));
			blood.transform.parent = BgCtrl.otherParents;
			// Translate defaults to the splat's own space, so the splat is nudged 0.2 along its
			// local x-axis.
			blood.transform.Translate(0.2f,0,0);
        }
	}
}
