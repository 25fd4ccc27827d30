/*
 * Removes from a selector's results every component whose transform fails a comparison with
 * targetValue. Nine context-menu commands each test one local axis of position, Euler rotation or
 * scale. CompareFloat decides using flag: 0 keeps exact equality, 1 keeps values above
 * targetValue, -1 keeps values below it. Any other flag matches nothing, so the command empties
 * the list. Nothing is ever re-added, so running several commands narrows the list further.
 */
using UnityEngine;
public class SelectorTransformCondition : SelectorCondition {

	/// <summary>
	/// One threshold shared by all nine commands, read in the units of the tested property: degrees
	/// for rotation.
	/// </summary>
	public float targetValue;


	/// <summary>
	/// Only 0, 1 and -1 have meaning; see CompareFloat.
	/// </summary>
	public int flag;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	[ContextMenu("CullTranformLocalPositionX")]
	public void CullTranformLocalPositionX() {
		// Every command needs targetSelector to be set; none of them checks it for null.
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localPosition.x,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalPositionY")]
	public void CullTranformLocalPositionY() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localPosition.y,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalPositionZ")]
	public void CullTranformLocalPositionZ() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localPosition.z,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	/// <summary>
	/// The rotation culls read local Euler angles, which fall in 0 to 360.
	/// </summary>
	[ContextMenu("CullTranformLocalRotationX")]
	public void CullTranformLocalRotationX() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			// A rotation entered as -30 reads back as 330, so flag -1 with targetValue 0 keeps
			// nothing.
			if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.x,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalRotationY")]
	public void CullTranformLocalRotationY() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.y,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalRotationZ")]
	public void CullTranformLocalRotationZ() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.z,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalScaleX")]
	public void CullTranformLocalScaleX() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localScale.x,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalScaleY")]
	public void CullTranformLocalScaleY() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localScale.y,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	[ContextMenu("CullTranformLocalScaleZ")]
	public void CullTranformLocalScaleZ() {
		for(int i = 0;i < targetSelector.results.Count; i ++) {
			if(!CompareFloat(targetSelector.results[i].transform.localScale.z,targetValue,flag)) {
				targetSelector.results.RemoveAt(i);
				i --;
			}
		}
	}

	public bool CompareFloat(float a,float b,int flag) {
		bool result = false;
		if(flag == 0) {
			// Equality is exact, with no tolerance. An angle recomputed from the quaternion may
			// not equal the value typed in, for example 90.
			if(a == b) {
				result = true;
			}
		} else if(flag == 1) {
			if(a > b) {
				result = true;
			}
		} else if(flag == -1) {
			if(a < b) {
				result = true;
			}
		}

		return result;
	}

}
