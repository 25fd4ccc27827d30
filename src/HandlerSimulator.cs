/*
 * Drives a set of ProcessBars from a Unity input axis, turning the axis reading into a 0–1 fill
 * each frame and easing toward it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandlerSimulator : MonoBehaviour
{

	public string axisName;
	public float nowInput;
	public float pivotInputValue;
    public Vector2 inputValueRange = new Vector2(-1,1);
    public float nowPercentFill;
	public float backLerpSpeed = 5;
	public float activeLerpSpeed = 50;
	public float targetPercentFill;
	public List<ProcessBar> simulatorProcessBars = new List<ProcessBar>();

	void Start()
	{
		FreshSimulator(true);
	}

    void Update()
    {
		FreshSimulator(false);
	}

	public void FreshSimulator(bool withoutTween)
	{
		nowInput = Input.GetAxis(axisName);
		// InverseLerp maps the axis onto 0..1 and clamps readings outside the range. With the
		// default (-1,1), an input of 0 gives 0.5 and -1 gives 0.
		targetPercentFill = Mathf.InverseLerp(inputValueRange.x, inputValueRange.y, nowInput);
		if (withoutTween) {
			nowPercentFill = targetPercentFill;
		}
		else {
			// At the resting value the fill eases back at backLerpSpeed; while the axis is pushed
			// it follows at activeLerpSpeed. For example, 50 × 0.02 s = 1, which reaches the
			// target in that frame.
			if (nowInput == pivotInputValue) {
				nowPercentFill = Mathf.Lerp(nowPercentFill, targetPercentFill, backLerpSpeed * Time.deltaTime);
			}
			else {
				nowPercentFill = Mathf.Lerp(nowPercentFill, targetPercentFill, activeLerpSpeed * Time.deltaTime);
			}
		}
		ProcessBar.Fill(simulatorProcessBars, nowPercentFill);
	}
}
