/*
 * Each frame copies only the target's z rotation and sets x and y to zero.
 */
using UnityEngine;

public class WheelRotateFollow : MonoBehaviour
{

	public Transform target;

	void Start()
	{
	
	}

	void Update()
	{
		transform.eulerAngles = new Vector3(0, 0, target.eulerAngles.z);
	}
}
