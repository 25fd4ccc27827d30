// Shows or hides a UI root by moving its ToggleItem (usually the scale) over a given time, and deactivates the root once it is hidden.
using DG.Tweening;
using UnityEngine;

public class ScaleHideAndShow : MonoBehaviour
{
    public ToggleItem toggle;
    public GameObject itemRoot;
    public bool targetState;
    /// <summary>
    /// When set, the root is deactivated once a hide has arrived.
    /// </summary>
    public bool setActive = true;

    public void ToggleState(bool show, float time, float delay = 0)
    {
        targetState = show;
        DOTween.Kill(this);
        TweenCallback start = () =>
        {
            if (show)
            {
                itemRoot.SetActive(true);
            }
            toggle.SetSpeed(time, show);
            toggle.Toggle(show);
        };
        if (delay > 0)
        {
            DOVirtual.DelayedCall(delay, start, true).SetId(this);
        }
        else
        {
            start();
        }
    }

    void Update()
    {
        if (setActive && !toggle.inShowing && !toggle.inActioning && itemRoot.activeSelf)
        {
            itemRoot.SetActive(false);
        }
    }
}
