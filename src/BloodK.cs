/*
 * A blood droplet that is flung by a random impulse, turns its image to follow its flight, and
 * becomes a splat when it lands on the Road layer.
 */
using UnityEngine;

public class BloodK : MonoBehaviour
{
	public Transform image;
	public GameObject blood;

	void Start()
	{
		Invoke("AddForce", 0.1f);
	}

	void AddForce()
	{
		// The angle is in radians from 0 to π/2 and the force is from 1 to 2, so the impulse
		// points between straight right and straight up.
		float angle = Random.Range(0, Mathf.PI/2);
		float force = Random.Range(1, 2f);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(force * Mathf.Cos(angle), force * Mathf.Sin(angle)), ForceMode2D.Impulse);
	}

	void Update()
	{
		image.right = GetComponent<Rigidbody2D>().velocity.normalized;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (LayerMask.LayerToName(coll.gameObject.layer) == "Road")
		{
			// The splat is created unrotated at a random scale, then the droplet destroys itself.
			GameObject go = Instantiate(blood, transform.position, Quaternion.Euler(0,0,0));
			go.transform.localScale = Vector3.one * Random.Range(0.5f, 1f);
			Destroy(gameObject);
		}
	}
}
