/*
 * Edits a list of T items one element at a time. ShowConfigure binds a list and index, wraps or
 * clamps the index, updates the counter text and prev/next buttons, and calls FillInfo, which
 * subclasses override to copy the element into fields. Adding and inserting clone the current
 * element through CopyValue<T>.Copy, and deleting removes it; each then re-shows the list through
 * Step. While actionable is false, the showing and editing methods return without doing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class WormConfigureTempplete<T> : MonoBehaviour where T : class,CopyValue<T>, new()
{
    public int elementIndex = 0;
    public Text indexText;

    public Button preElementButton;
    public Button nextElementButton;

    [SerializeField]
    private bool actionable = true;
    public List<T> elementList = new List<T>();
    /// <summary>
    /// Reading element re-clamps elementIndex first, and an empty list makes the getter log an
    /// error and return null.
    /// </summary>
    public T element {
        get {
            ClampElementIndex();
            if (OutOfRangeArrayIndex(elementIndex, elementList.Count)) {
                Debug.LogError("Element Index Out Of Range");
                return null;
            }
            return elementList[elementIndex];
        }
    }
    public bool loop = true;

    public virtual void EndInput()
    {
        if (actionable == false) {
            return;
        }
    }

    public virtual void FillInfo()
    {
        if (actionable == false) {
            return;
        }
    }

    public void ShowConfigure(int index)
    {
        if (actionable == false) {
            return;
        }

        elementIndex = index;
        ClampElementIndex();

        if (indexText != null) {
            // The counter is shown 1-based, so index 0 of 3 reads "Element: 1/3".
            indexText.text = "Element: " + (elementIndex + 1) + "/" + elementList.Count;
        }

        // With loop on, both buttons stay visible; with loop off, the buttons hide at the first
        // and last element.
        ToggleActive(preElementButton, loop || !IsFirstElement);
        ToggleActive(nextElementButton, loop || !IsLastElement);

        FillInfo();
    }

    void ClampElementIndex()
    {
        ClampArrayIndex(ref elementIndex, elementList.Count, loop);
    }

    /// <summary>
    /// With loop on, the index wraps: for length 3, -1 becomes 2 and 3 becomes 0. With loop off, it
    /// is clamped to 0..length-1. An empty array gives -1 with loop on and 0 with loop off, and
    /// OutOfRangeArrayIndex rejects both.
    /// </summary>
    static int ClampArrayIndex(ref int arrayIndex, int arrayLength, bool loopFlag)
    {
        if (arrayLength == 0) {
            arrayIndex = -1;
        }

        if (loopFlag) {
            while (arrayIndex < 0 && arrayLength > 0) {
                arrayIndex += arrayLength;
            } 
            if (arrayLength > 0) {
                arrayIndex = arrayIndex % arrayLength;
            }
        }
        else {
            arrayIndex = Mathf.Clamp(arrayIndex, 0, arrayLength - 1);
        }
        return arrayIndex;
    }

    static bool OutOfRangeArrayIndex(int arrayIndex, int arrayLength)
    {
        if (arrayIndex < 0 || arrayIndex > arrayLength - 1) {
            return true;
        }
        return false;
    }


    public void ShowConfigure(List<T> list, int index)
    {
        if (actionable == false) {
            return;
        }

        // The list reference itself is kept, so edits change the caller's list.
        elementList = list;
        ShowConfigure(index);
    }

    public void AddAfterElement()
    {
        if (actionable == false) {
            return;
        }

        var element = new T();
        element.Copy(this.element);
        // Step(1) then moves onto the new copy.
        elementList.Insert(elementIndex + 1, element);

        Step(1);
    }

    public void InsertBeforeElement()
    {
        if (actionable == false) {
            return;
        }

        var element = new T();
        element.Copy(this.element);
        // The copy takes the current slot, so Step(0) shows the copy, as add-after moves onto its
        // copy.
        elementList.Insert(elementIndex, element);

        Step(0);
    }

    public void DeleteElement()
    {
        if (actionable == false) {
            return;
        }

        elementList.RemoveAt(elementIndex);

        // The same index now holds the next element. If the last element was deleted, the index
        // wraps to 0 with loop on, or is clamped to the new last element with loop off.
        Step(0);
    }

    public void Step(int step)
    {
        ShowConfigure(elementIndex + step);
    }

    public bool IsLastElement { get { return elementIndex == elementList.Count - 1; } }
    public bool IsFirstElement { get { return elementIndex == 0; } }

    public void ToggleActive<TComponent>(TComponent item, bool flag)where TComponent: Component
    {
        if (item == null) {
            return;
        }
        if (item.gameObject.activeSelf != flag) {
            item.gameObject.SetActive(flag);
        }
    }

    public void ToggleActionable()
    {
        ToggleActionable(!actionable);
    }

    public void ToggleActionable(bool flag)
    {
        actionable = flag;
    }
}
