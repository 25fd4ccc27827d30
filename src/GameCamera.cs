using UnityEngine;

/// <summary>
/// The game camera rig. Its transform is the follow point: fixed at the garage start, on the car
/// (static or running ahead of it) or on the worm's camera point during the worm intro. The camera
/// itself is a child (cameraTransfrom) that carries the shake. It records its speed for the
/// background scrolling and converts between world and screen through its Camera.
/// </summary>
public class GameCamera : MonoBehaviour
{
    public enum CameraState
    {
        GarageStatic,
        CarStatic,
        CarRuning,
        WormRuning,
    }

    public Camera theCamera;
    public Transform cameraTransfrom;
    public Transform carTarget;
    public Transform wormCameraPosition;
    public Transform wormCenterPosition;
    [ReadOnly]
    public CameraState cameraState;
    public float garageOffsetX;
    public Vector3 carStaticOffset = new Vector3(0, 2, 0);
    public Vector3 carRuningOffset = new Vector3(6, 2, 0);
    public float followLerpSpeed = 5f;
    public float bigShakeTime = 0.5f;
    public float bigShakeRange = 0.5f;
    public bool moveBgScroll;
    [ReadOnly]
    public float xSpeed;
    [ReadOnly]
    public float ySpeed;
    [ReadOnly]
    public float yOffset;
    [ReadOnly]
    public Vector2 hitPoint;
    float startX;
    float shakeTimeLeft;

    void Awake()
    {
        if (theCamera == null)
        {
            theCamera = GetComponentInChildren<Camera>();
        }
        if (theCamera == null)
        {
            theCamera = Camera.main;
        }
        if (cameraTransfrom == null)
        {
            cameraTransfrom = theCamera.transform;
        }
    }

    public void Init(CameraState state, Worm worm, float _startX, ParticleSystem boostEffect)
    {
        startX = _startX;
        SetCameraState(state);
        transform.position = TargetPosition();
        xSpeed = 0;
        ySpeed = 0;
    }

    public void SetCameraState(CameraState state)
    {
        cameraState = state;
    }

    /// <summary>
    /// Holds the camera on the garage while cars are browsed.
    /// </summary>
    public void SetLockCamera()
    {
        SetCameraState(CameraState.GarageStatic);
    }

    /// <summary>
    /// The wide running view, in which flying items are sent in.
    /// </summary>
    public bool IsFarState()
    {
        return cameraState == CameraState.CarRuning;
    }

    public void BigShake()
    {
        shakeTimeLeft = bigShakeTime;
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        return theCamera.WorldToScreenPoint(position);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return theCamera.ScreenToWorldPoint(position);
    }

    Vector3 TargetPosition()
    {
        Vector3 p = transform.position;
        switch (cameraState)
        {
            case CameraState.GarageStatic:
                p.x = startX + garageOffsetX;
                break;
            case CameraState.WormRuning:
                if (wormCameraPosition != null)
                {
                    p = new Vector3(wormCameraPosition.position.x, wormCameraPosition.position.y, p.z);
                }
                break;
            default:
                if (carTarget != null)
                {
                    Vector3 offset = cameraState == CameraState.CarRuning ? carRuningOffset : carStaticOffset;
                    p = new Vector3(carTarget.position.x + offset.x, carTarget.position.y + offset.y, p.z);
                }
                break;
        }
        return p;
    }

    void LateUpdate()
    {
        if (Time.deltaTime <= 0)
        {
            return;
        }
        Vector3 old = transform.position;
        Vector3 target = TargetPosition();
        // The car is followed at once along x, so it never drops out of view; y and the worm view ease in.
        Vector3 next = Vector3.Lerp(old, target, Mathf.Clamp01(followLerpSpeed * Time.deltaTime));
        if (cameraState == CameraState.CarRuning || cameraState == CameraState.CarStatic)
        {
            next.x = target.x;
        }
        transform.position = next;
        xSpeed = (next.x - old.x) / Time.deltaTime;
        ySpeed = (next.y - old.y) / Time.deltaTime;

        if (cameraTransfrom != transform)
        {
            shakeTimeLeft -= Time.deltaTime;
            Vector2 shake = shakeTimeLeft > 0 ? Random.insideUnitCircle * bigShakeRange : Vector2.zero;
            cameraTransfrom.localPosition = new Vector3(shake.x, shake.y, cameraTransfrom.localPosition.z);
        }
    }
}
