/*
 * Drives a selectable button with a selected highlight and a red-point marker. SetChoosed shows
 * the highlight, hides the red point's image while chosen, stores the state and fires the matching
 * event. SetResPoint and SetLight switch the red point's whole game object instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour 
{
    public Button _button;
    public Image redPoint;
    public GameObject selectedObj;
    public bool choosed;
    public UnityEngine.Events.UnityEvent choosedEvent;
    public UnityEngine.Events.UnityEvent unChoosedEvent;
	
    public void Start()
    {
		
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. The children must be
    /// named RedPoint and SelectedImage, or Find returns null and the lookup throws.
    /// </summary>
    public void Reset()
    {
        _button = GetComponent<Button>();
        redPoint = transform.Find("RedPoint").GetComponent<Image>();
        selectedObj = transform.Find("SelectedImage").gameObject;
    }
	
    [ContextMenu("SetChoosed")]
    public void SetChoosed(bool setChoosed = true)
    {
        if (selectedObj)
        {
            selectedObj.SetActive(setChoosed);
        }
        if (redPoint)
        {
            redPoint.enabled = !setChoosed;
        }
        choosed = setChoosed;

        if(choosed)
        {
            choosedEvent.Invoke();
        }
        else
        {
            unChoosedEvent.Invoke();
        }
    }
	
    public void SetResPoint(bool setEnable)
    {
        if(redPoint)
        {
            redPoint.gameObject.SetActive(setEnable);
        }
    }
	
    public void SetLight(bool isLight = true)
    {
        if (isLight)
        {
            if (!redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }

        }
        else
        {
            if (redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }

        }
    }
}
