/*
 * The private Show and Hide match the messages Saw sends to its animatorCtrl; they run
 * SetShow/Show or SetTarget/Hide on each UITween.
 */
using UnityEngine;

public class SawTweenCtrl : MonoBehaviour
{
    public UITween[] list;

    private void Start()
    {
    }

    private void Show()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].SetShow();
            list[i].Show();
        }
    }

    private void Hide()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].SetTarget();
            list[i].Hide();
        }
    }
}
