using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The station's parking zone. A car driving in during a run arrives at the station
/// (InGame.CarInPark); once it reaches the middle of the stage, or forceTime has passed, it is
/// fixed there (InGame.ForceCar). A car driving out after leaving the garage starts the run
/// (InGame.CarExitParkFaraway).
/// </summary>
public class ParkStage : MonoBehaviour
{
    public Collider2D triggerCollider;
    [ReadOnly]
    public bool isCarin;
    [ReadOnly]
    public bool forceCarFlag;
    public float forceTime = 3f;
    float forceTimeLeft;
    List<Collider2D> carColliders = new List<Collider2D>();

    void Awake()
    {
        if (triggerCollider == null)
        {
            triggerCollider = GetComponent<Collider2D>();
        }
    }

    void Update()
    {
        // A car destroyed inside the stage sends no exit, so its colliders are dropped here.
        if (isCarin && carColliders.RemoveAll(c => c == null) > 0 && carColliders.Count == 0)
        {
            isCarin = false;
        }
        if (!forceCarFlag || InGame.IsNullItem)
        {
            return;
        }
        forceTimeLeft -= Time.deltaTime;
        if (forceTimeLeft <= 0 || InGame.single.car.transform.position.x >= transform.position.x)
        {
            InGame.single.ForceCar();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Car.isCarItem(other))
        {
            return;
        }
        carColliders.Add(other);
        if (!isCarin)
        {
            isCarin = true;
            forceTimeLeft = forceTime;
            if (!InGame.IsNullItem)
            {
                InGame.single.CarInPark(forceTime);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        carColliders.RemoveAll(c => c == null || c == other);
        if (isCarin && carColliders.Count == 0)
        {
            isCarin = false;
            if (!InGame.IsNullItem && InGame.single.gamestate == InGame.GameState.Run)
            {
                InGame.single.CarExitParkFaraway();
            }
        }
    }
}
