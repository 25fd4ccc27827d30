/*
 * Scrolls one background layer made of SpriteRenderers laid end to end along x, each width apart,
 * and recycles them so the row keeps covering the view. Movement shifts the first renderer and
 * lays the rest out after it. ClampBgPosition then moves an end renderer to the other end whenever
 * the row's edge passes the pivot or comes into view, giving it preSprite at the head and
 * nextSprite at the tail. Scene changes append entries to spriteDataList. FreshSeperatePosition
 * takes the last two entries as preSprite and nextSprite, splits the row at seperateIndex and
 * slides it so that boundary reaches a given screen x.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BgSpriteScroll : MonoBehaviour
{
    [Serializable]
    public class SpriteData
    {
        public float realPosition;
        public Sprite targetSprite;
    }
    public List<SpriteData> spriteDataList = new List<SpriteData>();


    public Transform topPoint;

    public List<SpriteRenderer> bgRenders = new List<SpriteRenderer>();

    public bool inTestSprite = false;

    public Transform pivotTransform;

    public Transform seperateTransform;
    public int seperateIndex = 0;
    public Transform seperateTargetTransform;

    public Vector3 seperateTransformOffset = Vector3.zero;
    public float seperateMoveSpeed = 10;


    public string bgSpriteId = "bg1";
    public Sprite preSprite;
    public Sprite nextSprite;



    public float normalWidth = -1;

    /// <summary>
    /// Spacing between neighbouring renderers in world units: normalWidth scaled by
    /// spriteRendererScale.x, less widthAdjustOffset. Example: normalWidth 20, scale.x 0.5 and
    /// offset 0.1 give 9.9; the setter inverts this, turning 9.9 back into 20.
    /// </summary>
    private float width
    {
        get
        {
                return normalWidth* spriteRendererScale.x- widthAdjustOffset;
        }
        set
        {
            normalWidth= (value+widthAdjustOffset)/ spriteRendererScale.x;
        }
    }
    public Vector2 upLimit = new Vector2(-10000, 10000);
    public float widthAdjustOffset = 0.1f;
    public float clampOffsetWidthPercent = 0.2f;

    public float bgPositionXOffset = 0;

    public Vector2 speedScale = new Vector2(0.005f, 0);

    public Vector3 moveSpeed = Vector3.zero;

    public Vector2 cameraSpeed = Vector2.zero;

    public Vector3 spriteRendererScale = Vector3.one;

    public int loopLimit = 200;

    public int Count => bgRenders.Count;

    public string sortLayer = "bg";

    public int orderInLayer = -4;

    public bool moveAction = true;

    public bool forceClampFlag = false;

    void Start()
    {

    }

    /// <summary>
    /// Follows the target's x, shifted by bgPositionXOffset, and keeps its own z. The height comes
    /// only from heightPercent, lerped in local space between upLimit.x and upLimit.y, so 0.5 with
    /// the default limits gives 0.
    /// </summary>
    public void Move(Vector3 position, float heightPercent)
    {
        position.z = transform.position.z;
        position.y = transform.position.y;
        transform.position = position + Vector3.right * bgPositionXOffset;
        Vector3 pos = transform.localPosition;
        pos.y = Mathf.Lerp(upLimit.x, upLimit.y, heightPercent);
        transform.localPosition = pos;
    }

    public bool FreshBg()
    {
        return FreshBg(moveSpeed * Time.deltaTime);
    }

    /// <summary>
    /// With moveAction off the renderers stay put, but the row is still checked for recycling.
    /// </summary>
    private bool FreshBg(Vector3 moveDelta)
    {
        if (moveAction)
        {
            bgRenders[0].transform.Translate(moveDelta);
            ResetPosition();
        }

        

        return ClampBgPosition(forceClampFlag);

    }

    /// <summary>
    /// Unforced, exactly one recycling pass runs. Forced, passes repeat until one changes nothing
    /// or loopLimit passes have run. The result is whether the last pass still moved a renderer, so
    /// true after a forced call means the limit was reached while the row was still shifting. A
    /// forced call with loopLimit 0 or less runs no pass and returns true.
    /// </summary>
    public bool ClampBgPosition(bool force)
    {
        int clampLoopLimit = force ? loopLimit : 1;
        bool loopFlag = true;

       for (; loopFlag && clampLoopLimit > 0; loopFlag = ClampBgPositionOnece(), clampLoopLimit--)
        {

        }

        return loopFlag;
    }

    private bool ClampBgPositionOnece()
    {
        bool hasChangeFlag = false;


        // Without a pivot nothing is recycled, so Init must have run first.
        if (pivotTransform == null)
        {
            return hasChangeFlag;
        }

        // Tail check: the last renderer's right end is left of the pivot, or a point (1 -
        // clampOffsetWidthPercent) of a width into it is on screen. With width 10 and 0.2, that
        // probe sits 8 units right of its x.
        if (bgRenders[Count - 1].transform.position.x + width < pivotTransform.position.x|| InGame.single.CheckInScreen(bgRenders[Count - 1].transform.position + (1f - clampOffsetWidthPercent) * width * Vector3.right))
        {
            AddTrail();
            hasChangeFlag = true;
        }
        // Head check mirrors this: the first renderer starts right of the pivot, or the point 0.2
        // of a width into it is visible. Both ends can be recycled in the same pass.
        if (bgRenders[0].transform.position.x > pivotTransform.position.x || InGame.single.CheckInScreen(bgRenders[0].transform.position + (clampOffsetWidthPercent) * width * Vector3.right))
        {
            AddHead();
            hasChangeFlag = true;
        }

        return hasChangeFlag;
    }


    /// <summary>
    /// Moves the last renderer to the front of the list and of the sibling order, a whole row
    /// length to the left. With three renderers at x 0, 10 and 20 and width 10, the one at 20 moves
    /// by -30 to -10. Count is the same after the insert and removal, so it still equals the row
    /// length.
    /// </summary>
    private void AddHead()
    {
        bgRenders.Insert(0,bgRenders[Count - 1]);
        bgRenders.RemoveAt(Count - 1);
        bgRenders[0].transform.SetAsFirstSibling();
        bgRenders[0].transform.Translate(-width * Count, 0, 0);

        SetSprite(bgRenders[0],preSprite);
    }

    /// <summary>
    /// Mirror of AddHead: the first renderer moves one row length right to follow the last and
    /// takes nextSprite.
    /// </summary>
    private void AddTrail()
    {
        bgRenders.Add(bgRenders[0]);
        bgRenders.RemoveAt(0);
        bgRenders[Count - 1].transform.SetAsLastSibling();
        bgRenders[Count - 1].transform.Translate(width * Count, 0, 0);

        SetSprite(bgRenders[Count - 1],nextSprite);

    }

    public void SetSprite(Sprite sprite)
    {
        for (int i = 0; i < bgRenders.Count; i++)
        {
            SetSprite(bgRenders[i],sprite);
        }
    }

    public void SetSprite(SpriteRenderer currentRenderer, Sprite sprite)
    {
        currentRenderer.sprite = sprite;
        CheckScale(currentRenderer);
    }

    /// <summary>
    /// A renderer with no sprite is shrunk to zero scale; one with a sprite goes back to
    /// spriteRendererScale.
    /// </summary>
    private void CheckScale(SpriteRenderer currentRenderer)
    {
        currentRenderer.transform.localScale = currentRenderer.sprite == null ? Vector3.zero : spriteRendererScale;
    }

    /// <summary>
    /// Counts as visible if its start, middle or far end (0, 0.5 or 1 width along x) is on screen
    /// as InGame.single.CheckInScreen judges it.
    /// </summary>
    public bool CheckInScreen(SpriteRenderer currentRenderer)
    {
        return CheckInScreen(currentRenderer.transform, 0) || CheckInScreen(currentRenderer.transform, 0.5f) || CheckInScreen(currentRenderer.transform, 1f);
    }

    private bool CheckInScreen(Transform rendererTransform, float trailPercent)
    {
        return InGame.single.CheckInScreen(rendererTransform.position + width *Mathf.Clamp01(trailPercent) * Vector3.right);
    }


    [ContextMenu("ResetPosition")]
    public void ResetPosition()
    {
        // Every renderer is placed at the first renderer's position plus i widths along world x,
        // so y and z follow renderer 0 as well.
        for (int i = 0; i < Count; i++)
        {
            bgRenders[i].transform.position = bgRenders[0].transform.position + Vector3.right * width * i;
        }
    }

    public void ResetPosition(float startPosition)
    {
        Vector3 position = bgRenders[0].transform.position;
        position.x = startPosition;
        bgRenders[0].transform.position = position;
        ResetPosition();
    }

    /// <summary>
    /// Rebuilds the row from this object's child SpriteRenderers in hierarchy order, then renames
    /// and rescales them, applies sorting and lays them out from the first.
    /// </summary>
    [ContextMenu("GetBgRender")]
    public void GetBgRender()
    {
        bgRenders.Clear();
        bgRenders.AddRange(this.gameObject.GetComponentsInChildren<SpriteRenderer>());
        for (int i = 0; i < Count; i++)
        {
            bgRenders[i].gameObject.name = gameObject.name + "_" + i;
            bgRenders[i].transform.localScale = spriteRendererScale;
        }

        SetSortingRender();
        ResetPosition();
    }

    /// <summary>
    /// cameraSpeed keeps the raw values, while moveSpeed is scaled per axis. With the default
    /// speedScale (0.005, 0), an x of 200 gives 1 unit per second and y has no effect. One frame's
    /// movement is applied at once.
    /// </summary>
    public void FreshSpeed(float x, float y)
    {
        cameraSpeed.x = x;
        cameraSpeed.y = y;
        moveSpeed.x = x * speedScale.x;
        moveSpeed.y = y * speedScale.y;
        FreshBg();
    }

    /// <summary>
    /// Entries are appended, so the newest scene sits last, where FreshSeperatePosition reads it.
    /// </summary>
    public void SetNextSceneSprite(SceneData sceneData, float nextStationRealPosition)
    {
        SpriteData spriteData = new SpriteData();
        spriteData.realPosition = nextStationRealPosition;
        spriteData.targetSprite = GetTargetSprite(sceneData);
        spriteDataList.Add(spriteData);
    }

    /// <summary>
    /// Returns the first sprite, in array order, whose name ends with bgSpriteId, so "bg1" also
    /// matches a name such as "hill_bg1". Returns null when none match.
    /// </summary>
    public Sprite GetTargetSprite(SceneData sceneData)
    {
        Sprite targetSprite = null;
 
        for (int i = 0; i < sceneData.bgSprites.Length; i++)
        {
            if (sceneData.bgSprites[i].name.EndsWith(bgSpriteId))
            {
               
                targetSprite = sceneData.bgSprites[i];
                break;
            }
        }
        return targetSprite;
    }

    /// <summary>
    /// Picks the first entry whose realPosition is below worldPosition, else the last entry, and
    /// returns null when the list is empty. Logs the choice when inTestSprite is set.
    /// </summary>
    private Sprite GetTargetSprite(float worldPosition)
    {
        Sprite targetSprite = null;

        int preIndex = -1;
        for (int i = 0; i < spriteDataList.Count; i++)
        {
            if (spriteDataList[i].realPosition < worldPosition)
            {
                preIndex = i;
                break;
            }
        }

        if (preIndex == -1 && spriteDataList.Count != 0)
        {
            preIndex = spriteDataList.Count - 1;
        }

        if (preIndex != -1)
        {
            targetSprite = spriteDataList[Mathf.Clamp(preIndex, 0, spriteDataList.Count - 1)].targetSprite;
        }


        if (inTestSprite)
        {
            Debug.Log(this.gameObject.name + " --> Position " + worldPosition + " -> Target Sprite :" + (targetSprite != null ? targetSprite.name : " null") +" --> "+ Time.time);
        }

        return targetSprite;
    }

    /// <summary>
    /// Clears the distance the boundary still has to travel.
    /// </summary>
    public void FreshSeperatePosition()
    {
        seperateTransformOffset = Vector3.zero;
    }
    public void FreshSeperatePosition(Vector3 seperateScreenPosition, Camera worldCamera, bool forcePosition=false)
    {
        // The target keeps seperateTransform's on-screen height and depth and takes only the
        // requested screen x, converted back through worldCamera.
        seperateTargetTransform.position = seperateTransform.position;

        Vector3 targetScreenPos = worldCamera.WorldToScreenPoint(seperateTargetTransform.position);
        targetScreenPos.x = seperateScreenPosition.x;

        seperateTargetTransform.position = worldCamera.ScreenToWorldPoint(targetScreenPos);

        // seperateTransform is reattached to the boundary renderer before the offset is measured,
        // so the offset runs from that renderer's origin to the target.
        SetSeperatePositon();

        seperateTransformOffset = seperateTargetTransform.position - seperateTransform.position;

        // The list must hold at least one entry, as Init adds; with only one, both sprites come
        // from it.
        preSprite = spriteDataList[Mathf.Clamp(spriteDataList.Count - 2, 0, spriteDataList.Count - 1)].targetSprite;
        nextSprite = spriteDataList[spriteDataList.Count - 1].targetSprite;

        // Renderers before seperateIndex show the previous scene and the rest show the next one.
        for (int i = 0; i < Count; i++)
        {
            if (i >= seperateIndex)
            {
                SetSprite(bgRenders[i], nextSprite);
            }
            else
            {
                SetSprite(bgRenders[i], preSprite);
            }
        }

        // Forced, the whole x offset is applied at once, followed by a full recycle. Otherwise the
        // row moves toward the target by at most seperateMoveSpeed per second. Example: offset.x
        // -3, speed 10 and deltaTime 0.02 move it 0.2 left.
        if (forcePosition)
        {
            FreshBg(Vector3.right * seperateTransformOffset.x);
            seperateTransformOffset.x = 0;
            ClampBgPosition(true);
        }
        else
        {
            FreshBg(Vector3.right * Mathf.Min(seperateMoveSpeed*Time.deltaTime, Mathf.Abs(seperateTransformOffset.x))* Math.Sign(seperateTransformOffset.x));
        }
    }


    public void SetSeperatePositon()
    {
        seperateIndex = GetSeperateRenderIndex();
        seperateTransform.parent = bgRenders[Mathf.Clamp(seperateIndex, 0, Count - 1)].transform;
        seperateTransform.localPosition = Vector3.zero;

    }

    [ContextMenu("GetSeperateRenderIndex")]
    public int GetSeperateRenderIndex()
    {
        int index = -1;

        if (preSprite != nextSprite)
        {
            for (int i = 0; i < Count - 1; i++)
            {
                if (bgRenders[i].sprite == preSprite && bgRenders[i + 1].sprite == nextSprite)
                {
                    index = i + 1;
                }
            }

            if (index == -1)
            {
                index = Count - 1;
            }
        }
        else
        {
            float distance = float.MaxValue;
            Vector3 distanceOffset = Vector3.zero;
            for (int i = 0; i < Count; i++)
            {
                distanceOffset = seperateTargetTransform.position - bgRenders[i].transform.position;
                if (Mathf.Abs(distanceOffset.x) < distance)
                {
                    distance = distanceOffset.x;
                    index = i;
                }
            }

            if (index == 0)
            {
                index = 1;
            }
        }


        return index;
    }


    /// <summary>
    /// Gives every renderer the scene's matching sprite as both previous and next and records that
    /// scene in spriteDataList. A forced clamp then fills the view around the pivot.
    /// </summary>
    public void Init(Transform targetPivot, SceneData sceneData, float nextStationRealPosition)
    {
        pivotTransform = targetPivot;

        SetNextSceneSprite(sceneData,nextStationRealPosition);
        preSprite = GetTargetSprite(sceneData);//default
        nextSprite = GetTargetSprite(sceneData);
        SetSprite(nextSprite);


        ClampBgPosition(true);
    }

    [ContextMenu("SetSortingRender")]
    void SetSortingRender()
    {
        for (int i = 0; i < Count; i++)
        {
            bgRenders[i].sortingLayerName = sortLayer;
            bgRenders[i].sortingOrder = orderInLayer;
        }
    }
}
