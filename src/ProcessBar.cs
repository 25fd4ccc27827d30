/*
 * Shows a 0–1 progress value through any mix of an image fill, position, rotation, scale, colour
 * and canvas-group alpha. Fill rounds the requested value to a multiple of unit and stores it as
 * the target. FreshProcess, called from Fill and Update, moves the shown value toward that target,
 * and ShowProcess applies it to each assigned indicator. The static Fill overloads send one value
 * to several bars and skip null ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProcessBar : MonoBehaviour
{
    [SerializeField]  [Range(0,1)]
    private float targetProcess;
    /// <summary>
    /// A value of -1 marks a bar that has never shown anything, so the first FreshProcess snaps
    /// straight to the target.
    /// </summary>
    [SerializeField]
    private float _currentProces = -1;
    public float currentProces { get { return _currentProces; } private set { _currentProces = value; } }
    [SerializeField, ReadOnly]
    private bool _inActioning;
    public bool inActioning {
        get {
            // Also updates the serialized mirror so the inspector shows whether the bar is still
            // moving.
            _inActioning = !(currentProces == targetProcess);
            return _inActioning;
        }
    }


    public bool withoutTween;
    public float tweenMoveSpeed = 100;
    public bool useLerp;

    public float unit = 0.001f;
    public Image slotImage;
	public Transform positionIndicator;
	public Vector3 startPosition;
	public Vector3 endPosition;

	public Transform rotationIndicator;
	public Vector3 startEuler;
	public Vector3 endEuler;

	public Transform scaleIndicator;
	public Vector3 startScale;
	public Vector3 endScale;

	public Image colorIndication;
	public Color startColor;
	public Color endColor;

	public CanvasGroup canvasGroupAlphaIndication;

	public Vector2 fillAcountRange = new Vector2(0,1);
	public Vector2 alphaValues = new Vector2(0, 1);

    public void Fill(float value)
    {
        if (unit <= 0) {
            unit = 0.001f;
        }
        targetProcess = UnitValue(value);
        FreshProcess();
    }

    /// <summary>
    /// Rounds to the nearest multiple of unit: with unit 0.001, 0.12345 → RoundToInt(123.45) = 123
    /// → 0.123.
    /// </summary>
    public float UnitValue(float value)
    {
        return unit * Mathf.RoundToInt(value / unit);
    }

	public void Update()
	{
        // With tweening on, this refreshes every frame. With tweening off, it refreshes only when
        // the shown value and target differ, for example after targetProcess is edited in the
        // inspector.
        if (!withoutTween || currentProces != targetProcess) { 
            FreshProcess();
        }
	}

	public void FreshProcess()
	{
		// Outside play mode the value snaps, so inspector edits preview at once. Unscaled delta
		// time keeps the bar moving while the time scale is zero. With the default speed of 100, a
		// 0.016 s frame gives a step of 1.6, which covers the whole 0–1 range at once.
		if (currentProces < 0 || withoutTween || !Application.isPlaying) {
			currentProces = targetProcess;
		}
		else {
            if (useLerp) {
                currentProces = Mathf.Lerp(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
            }
            else {
                currentProces = Mathf.MoveTowards(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
            }
		}

		ShowProcess(currentProces);
	}
	
	/// <summary>
	/// Unity's Lerp functions clamp value to 0..1. With fillAcountRange (0.2, 0.8), a value of 0
	/// gives a fill of 0.2 and 1 gives 0.8.
	/// </summary>
	public void ShowProcess(float value)
	{
        if (slotImage != null) {
            slotImage.fillAmount = Mathf.Lerp(fillAcountRange.x, fillAcountRange.y, value);
        }

        if (positionIndicator != null) {
            positionIndicator.localPosition = Vector3.Lerp(startPosition, endPosition, value);
        }
        if (rotationIndicator != null) {
            rotationIndicator.localEulerAngles = Vector3.Lerp(startEuler, endEuler, value);
        }
        if (scaleIndicator != null) {
            scaleIndicator.localScale = Vector3.Lerp(startScale, endScale, value);
        }

        if (canvasGroupAlphaIndication != null) {
            canvasGroupAlphaIndication.alpha = Mathf.Lerp(alphaValues.x, alphaValues.y, value);
        }

        if (colorIndication != null) {
            colorIndication.color = Color.Lerp(startColor, endColor, value);

        }
    }

    public static void Fill(ProcessBar item, float value)
    {
        if (item == null) {
            return;
        }
        item.Fill(value);
    }

    public static void Fill(ProcessBar[] list, float value)
    {
        if (list == null || list.Length == 0) {
            return;
        }
        for (int i = 0; i < list.Length; i++) {
            Fill(list[i], value);
        }
    }


    /// <summary>
    /// Copies the list into an array and reuses the array overload.
    /// </summary>
    public static void Fill(List<ProcessBar> list, float value)
    {
        if (list == null || list.Count == 0) {
            return;
        }
        Fill(list.ToArray(), value);
    }
}
