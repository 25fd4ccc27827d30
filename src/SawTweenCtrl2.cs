/*
 * Handles the same Show and Hide messages as SawTweenCtrl, but plays or stops each EasySpriteFrame
 * in list.
 */
using UnityEngine;

public class SawTweenCtrl2 : MonoBehaviour
{
	public EasySpriteFrame[] list;

	void Start ()
    {}

    private void Show()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].Play();
        }
    }

    private void Hide()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].Stop();
        }
    }
}
