/*
 * Fires actionEvent after firstTimeDelay seconds and then every repeatingInterval seconds,
 * counting down each frame with scaled or unscaled time.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class InvokeRepeatingEvent : MonoBehaviour
{
    public bool ignoreTimeScale = true;
    public float repeatingInterval = 1;
    public float actionDelayLeft;
    public float firstTimeDelay;
    public UnityEvent actionEvent = new UnityEvent();
    public float delta
    {
        get
        {
            if (!ignoreTimeScale)
                return Time.deltaTime;
            else
                return Time.unscaledDeltaTime;
        }
    }
    void Start()
    {
        // With firstTimeDelay at zero or less the countdown never starts, so nothing fires unless
        // InvokeAction is called from outside.
        actionDelayLeft = firstTimeDelay;
    }
    void Update()
    {
        if (actionDelayLeft > 0)
        {
            actionDelayLeft -= delta;
            if (actionDelayLeft <= 0)
            {
                InvokeAction();
            }
        }
    }
    public void InvokeAction()
    {
        // The timer is rearmed before the listeners run, so an interval of zero or less stops
        // repetition after this call.
        actionDelayLeft = repeatingInterval;
        try
        {
            actionEvent.Invoke();

        }
        catch (Exception ex)
        {

            Debug.LogError("action Exception :" + ex.Message);
        }
    }
}
