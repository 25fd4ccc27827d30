/*
 * Drives a set of BgSpriteScroll layers from one target position. Move places this object at the
 * target's x and raises it only by the height above carYPositionRange.y. It maps the target's
 * height into a 0–1 fraction for every layer, then lifts itself so the first layer's topPoint
 * stays above the top screen edge. The other methods pass scene changes, speeds, boundary updates
 * and setup on to each layer in list order.
 */
using NUnit.Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BgMover : MonoBehaviour
{
    public List<BgSpriteScroll> spriteScrolls = new List<BgSpriteScroll>();

    public float heightPercent= 0;

    public Vector2 carYPositionRange = new Vector2(-3, 30);

    public Vector3 topScreenPoint = Vector3.zero;
    public float adjustHeightOffset= 0;

    [SerializeField] private Vector3 targetPostion = Vector3.zero;
    [SerializeField] private Vector3 testTargetPostion = Vector3.zero;

    public Vector3 screenSize = Vector3.zero;


    [SerializeField] private bool testHeightPercent;
    [SerializeField] private Transform testBgCamera;

    void Start()
    {

    }

    public void Move(Vector3 position)
    {
        targetPostion = position;
        // Only height above the top of carYPositionRange raises this object; at or below it the
        // offset is held at 0.
        adjustHeightOffset = targetPostion.y - carYPositionRange.y;

        if (adjustHeightOffset < 0)
        {
            adjustHeightOffset = 0;
        }

        // Example with range (-3, 30): y = 13.5 gives (13.5 + 3) / 33 = 0.5; y = 40 gives 1.3,
        // which the clamp cuts to 1.
        heightPercent = (targetPostion.y - carYPositionRange.x) / (carYPositionRange.y - carYPositionRange.x);
        heightPercent = Mathf.Clamp01(heightPercent);


        transform.position = new Vector3(targetPostion.x, adjustHeightOffset, transform.position.z);

        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].Move(targetPostion,heightPercent);
        }


        // If the first layer's top point projects lower than 10 pixels above the screen top, the
        // world distance up to that margin is measured and this object moves up by it. This keeps
        // the top edge of the background out of view.
        if (spriteScrolls.Count > 0 && spriteScrolls[0].topPoint != null)
        {
        
            screenSize.x= Screen.width;
            screenSize.y = Screen.height;

            float offset = 0;
            topScreenPoint = InGame.single.WorldToScreenPoint(spriteScrolls[0].topPoint.position);
            if (topScreenPoint.y < Screen.height + 10)
            {
                Vector3 marginPoint = topScreenPoint;
                marginPoint.y = Screen.height + 10;
                marginPoint = InGame.single.ScreenToWorldPoint(marginPoint);
                offset = marginPoint.y - spriteScrolls[0].topPoint.position.y;
            }
            if (offset > 0)
            {
                transform.Translate(Vector3.up * offset);
            }
        }
    }



    public void ChangeBg(SceneData sceneData,float realPosition)
    {
        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].SetNextSceneSprite(sceneData,realPosition);
        }
    }

    public void FreshSpeed(float x, float y)
    {
        // Speeds are cut to steps of 0.01 before every layer receives them.
        x = UnitFloat(x, 0.01f);
        y = UnitFloat(y, 0.01f);

        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].FreshSpeed(x, y);
        }
    }

    public void FreshSeperatePosition(Vector3 seperateScreenPosition,Camera worldCamera, bool forcePosition=false)
    {
        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].FreshSeperatePosition(seperateScreenPosition,  worldCamera, forcePosition);
        }
    }

    public void FreshSeperatePosition()
    {
        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].FreshSeperatePosition();
        }
    }

    public void Init(Transform targetPivot,  SceneData sceneData, float nextStationRealPosition)
    {
        transform.SetPX(targetPivot.position.x);
        for (int i = 0; i < spriteScrolls.Count; i++)
        {
            spriteScrolls[i].Init(targetPivot, sceneData, nextStationRealPosition);
        }
    }

    /// <summary>
    /// Truncates toward zero to a whole multiple of unit: 1.237 becomes (int)123.7 = 123, times
    /// 0.01 = 1.23, and -1.237 becomes -1.23.
    /// </summary>
    public static float UnitFloat(float value, float unit = 0.01f)
    {
        return (int)((value) / unit) * unit;
    }
}
