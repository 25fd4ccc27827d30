/*
 * Resets the rotation every frame so the object stays unrotated in world space.
 */
using UnityEngine;
using DG.Tweening;

public class GunBlood : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
		transform.eulerAngles = Vector3.zero;
	}
}
