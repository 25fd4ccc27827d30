/*
 * Stores the sprite list and timing that SpriteAnimation reads. spriteCount and frameInterval
 * change only in CaculateAnimationInfo, so run it after editing spriteList or fpsCountPerSecond.
 */
using System.Collections.Generic;
using UnityEngine;


public class SpriteAnimationData : MonoBehaviour
{
    public int spriteCount;

    private float length;


    public int fpsCountPerSecond = 12;

    public string animationLength = "";


    /// <summary>
    /// 帧间隔 1/12
    /// </summary>
    public float frameInterval;

    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite stopSprite;
    public Sprite pauseSprite;

    public Sprite this[int index]
    {
        get
        {
            // An out-of-range index returns null instead of throwing.
            if (spriteList.Count <= index || index < 0)
            {
                return null;
            }
            else
            {
                return spriteList[index];
            }
        }
    }

    [ContextMenu("CaculateAnimationInfo")]
    public void CaculateAnimationInfo()
    {
        spriteCount = spriteList.Count;
        // The length is truncated to two decimals. For example, 10 sprites at 12 fps gives
        // (int)83.33, which is 83, so the length is 0.83 seconds.
        length = ((int)((spriteList.Count * 100f) / fpsCountPerSecond)) / 100f;

        animationLength = length + " seconds";
        frameInterval = 1f / fpsCountPerSecond;
    }
}
