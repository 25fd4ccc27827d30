/*
 * LoadAtFrist instantiates the given object and hands the copy straight to Destroy. Start does
 * nothing.
 */
using UnityEngine;

public class LoadAtFirst : MonoBehaviour {

	private void Start () {

	}


	public static void LoadAtFrist(GameObject obj)
	{
		Destroy (Instantiate (obj));
	}

}
