/*
 * Adds a component whose Start does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class Blood : MonoBehaviour
{
	void Start()
	{
	}
}
