/*
 * Reveals an icon with tweens. Init hides the item root and puts the tweens in their hidden state.
 * StartShow swaps in targetSprite, resizes the image to it, activates the root and plays the show
 * tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class FadeDisplay : MonoBehaviour
{
    public bool waitForDisplay;
    public Sprite targetSprite;
    public Image icon;
    public UITweenList tweenList;
    public GameObject itemRoot;

    private bool hasInit;

    void Start()
    {
        if (hasInit == false) {
            Init();
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Setting hasInit here stops a later Start from running Init and hiding an item that is
    /// already shown.
    /// </summary>
    [ContextMenu("StartShow")]
    public void StartShow()
    {
        hasInit = true;
        waitForDisplay = false;
        icon.sprite = targetSprite;
        icon.SetNativeSize();
        tweenList.SetTweensInitShow();
        itemRoot.SetActive(true);
        tweenList.ShowTweens();
    }

    void Init()
    {
        hasInit = true;
        itemRoot.SetActive(false);
        tweenList.SetTweenInitHide();
    }
}
