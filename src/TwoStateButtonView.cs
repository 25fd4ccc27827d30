// Look of a button with a chosen and an unchosen state.
using UnityEngine;

public class TwoStateButtonView : MonoBehaviour
{
    public GameObject choosedObj;
    public GameObject unChoosedObj;

    public void SetChoosed()
    {
        choosedObj.SetActive(true);
        unChoosedObj.SetActive(false);
    }

    public void SetUnChoosed()
    {
        choosedObj.SetActive(false);
        unChoosedObj.SetActive(true);
    }
}
