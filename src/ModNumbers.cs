using UnityEngine;

/// <summary>
/// Reduces numerator/denominator every frame, also in edit mode.
/// </summary>
[ExecuteInEditMode]
public class ModNumbers : MonoBehaviour {

	

	/// <summary>
	/// The numerator of the fraction
	/// </summary>
	public int numerator = 0;
	/// <summary>
	/// The denominator of the fraction
	/// </summary>
	public int denominator = 0;

	public int resultNumerator = 0;
	public int resultDenominator = 0;


	public int maxModNumber = 100;

	// Update is called once per frame
	void Update () {
		CaculeteFraction();
	}

	/// <summary>
	/// Divides both by the largest common divisor up to countLenght and returns it, or 1 when there
	/// is none.
	/// </summary>
	public int GetMaxMod(ref int a ,ref int b , int countLenght) {
		int result = 1;
		for(int index = countLenght; index >= 1; index --) {
			if(a % index == 0 && b % index == 0) {
				a = a / index;
				b = b / index;
				return index;
			}
		}
		return result;
	}

	[ContextMenu("CaculeteFraction")]
	public void CaculeteFraction() {
		resultNumerator = numerator;
		resultDenominator = denominator;
		// Repeats until no common divisor up to maxModNumber is left, so factors above it stay;
		// 0/0 is skipped to avoid an endless loop.
		while((resultNumerator != 0 || resultDenominator != 0) && GetMaxMod(ref resultNumerator,ref resultDenominator,maxModNumber) != 1) {;}
	}

}
