/*
 * Tracks shot targets for the gun: zombies enter a list through its trigger, and fly items move
 * from a waiting list into the active list once they pass this object's x. GetShotTarget prunes
 * both lists and returns the first fly item in range, or else the first zombie's headDown.
 * RemoveHasGet drops that zombie after it has been taken. Entering zombies can also start the gun
 * tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieDetect : MonoBehaviour
{
    private BoxCollider2D _rangeCollider;
    /// <summary>
    /// Looked up on first use and cached.
    /// </summary>
    private BoxCollider2D rangeCollider
    {
        get
        {
            if (_rangeCollider == null)
            {
                _rangeCollider = GetComponent<BoxCollider2D>();
            }
            return _rangeCollider;
        }
    }
    public List<FlyItem> waitForFlyItems = new List<FlyItem>();
    public List<FlyItem> flyItems = new List<FlyItem>();//上空的listmain
    public List<GameObject> zombies = new List<GameObject>();
    void Start()
    {
    }
    void Update()
    {
        if (waitForFlyItems.Count > 0)
        {
            // After each RemoveAt the index steps back one, so the item that slides into the freed
            // slot is still checked.
            for (int i = 0; i < waitForFlyItems.Count; i++)
            {
                if (waitForFlyItems[i] == null)
                {
                    waitForFlyItems.RemoveAt(i);
                    i--;
                }
                else if (waitForFlyItems[i].transform.position.x > this.transform.position.x)
                {
                    flyItems.Add(waitForFlyItems[i]);
                    waitForFlyItems.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    public bool IsInRange(FlyItem item)
    {
        if (item == null || item.ishit) return false;
        // Only upper bounds are tested: the item's offset from the detector on each axis must be
        // less than half the box size plus the box offset. Items to the left or below always pass.
        if ((item.transform.position.x - this.transform.position.x) < rangeCollider.size.x / 2 + rangeCollider.offset.x
            && (item.transform.position.y - this.transform.position.y) < rangeCollider.size.y / 2 + rangeCollider.offset.y
            )
        {
            return true;
        }
        return false;
    }
    public Transform GetShotTarget()
    {
        for (int i = 0; i < zombies.Count; i++)
        {
            // Zombies that were destroyed or deactivated, such as pooled ones after Dead, are
            // removed before a target is chosen.
            if (zombies[i] == null || !zombies[i].gameObject.activeSelf)
            {
                zombies.RemoveAt(i);
                i--;
            }
        }

        for (int index = 0; index < flyItems.Count; index++)
        {
            if (!IsInRange(flyItems[index]))
            {
                flyItems.RemoveAt(index);
                index--;
            }
        }
        // Fly items take priority over zombies.
        if (flyItems.Count > 0) return flyItems[0].transform;
        if (zombies.Count > 0) return zombies[0].GetComponent<Zombie>().headDown;
        return null;
    }
    public void RemoveHasGet()
    {
        // Matches GetShotTarget's choice: the first zombie is removed only when no fly item would
        // have been returned instead.
        if (flyItems.Count == 0 && zombies.Count > 0)
            zombies.RemoveAt(0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Membership is decided by the layer name "Zombie", and duplicate enters add the object
        // again.
        if (LayerMask.LayerToName(other.gameObject.layer) == "Zombie")
        {
            zombies.Add(other.gameObject);


            //GameRunPanel newbie guide trigger
            if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Gun))
            {
                // An open toggle is refreshed before the fire button is shown and the gun tutorial
                // starts.
                if (InGame.single.ui.gameRun.toggle.inActioning)
                    InGame.single.ui.gameRun.toggle.FreshItem(true);
                UnlockTypePanel.ToggleOjectActive<Button>(InGame.single.ui.fireButton, true);
                InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.Gun);
            }

        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "Zombie")
        {
            zombies.Remove(other.gameObject);
        }
    }
}
