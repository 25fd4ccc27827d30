/*
 * Plays a frame sequence from a SpriteAnimationData on a SpriteRenderer, a UI Image, or both.
 * While playing, Update advances timespan by the frame time multiplied by speed. FreshSprite then
 * turns timespan into a frame index and shows that sprite. When loop is positive, playback stops
 * once the number of completed passes reaches loop. Play, Pause and Stop switch the playing flag,
 * and Pause and Stop show the data's pause or stop sprite when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public Image imageRenderer;
    public bool autoPlay = true;

    /// <summary>
    /// The getter prefers the SpriteRenderer's sprite and falls back to the Image's. The setter
    /// writes to each renderer that is present.
    /// </summary>
    public Sprite sprite
    {
        get
        {
            if (spriteRenderer != null && spriteRenderer.sprite != null)
            {
                return spriteRenderer.sprite;
            }
            else if (imageRenderer != null && imageRenderer.sprite != null)
            {
                return imageRenderer.sprite;
            }
            else
            {
                return null;
            }
        }
        set
        {
            if (spriteRenderer != null && spriteRenderer.sprite != value)
            {
                spriteRenderer.sprite = value;
            }

            if (imageRenderer != null && imageRenderer.sprite != value)
            {
                imageRenderer.sprite = value;
            }
        }
    }
    public SpriteAnimationData spriteDatas;

    /// <summary>
    /// Raw frame count since timespan zero, not wrapped; spriteClampIndexl holds the wrapped index
    /// into spriteList.
    /// </summary>
    public int spriteIndex = -1;

    public int spriteClampIndexl = -1;

    /// <summary>
    /// A value of zero or less never stops playback; the index just wraps with modulo.
    /// </summary>
    public int loop = -1;
    [field: SerializeField]
    public bool playing { get; private set; }  
    public bool ignoreTimeScale = true;
    [Range(-2, 2)]
    public float speed = 1;
    public float timespan = 0;
  


    public void Reset()
    {
        imageRenderer = gameObject.GetComponent<Image>();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    // Start is called before the first frame update
    void Start()
    {
        if (autoPlay)
        {
            Play();
        }else{
            Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (playing)
        {
            // A negative speed runs timespan backwards, and ClampSpriteIndex wraps the resulting
            // negative indices back into range.
            timespan += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            FreshSprite();
            // spriteIndex divided by spriteCount counts completed passes. With 8 sprites and loop
            // 2, index 16 shows the last sprite and then stops. spriteDatas must be set with a
            // non-zero spriteCount, or this division throws.
            if (loop > 0 && Mathf.Abs(spriteIndex / (spriteDatas.spriteCount + 0)) >= loop)
            {
                Stop();
            }

        }
    }

    [ContextMenu("Play")]
    public void FreshSprite()
    {
        // With frameInterval 0.25 and timespan 1.1, the truncated index is 4.
        spriteIndex = (int)(timespan / spriteDatas.frameInterval);
        spriteClampIndexl = ClampSpriteIndex(spriteIndex);
        sprite = spriteDatas[spriteClampIndexl];
    }

    private int ClampSpriteIndex(int index)
    {
        // Indices from reverse play are raised by whole passes: -3 with 8 sprites becomes 5.
        while(index < 0) {
            index += spriteDatas.spriteCount;
        }
        // Past the last allowed pass, the index pins to the final sprite instead of wrapping.
        if (loop > 0 && Mathf.Abs(index / (spriteDatas.spriteCount + 0)) >= loop)
        {
            index = spriteDatas.spriteCount - 1;
        }
        else
        {
            
            index = (index % spriteDatas.spriteCount);
        }
        return index;
    }

    [ContextMenu("Play")]
    public void Play()
    {
        Play(loop);
    }

    public void Play(int loopTime)
    {
        loop = loopTime;
        playing = true;
        if (spriteDatas != null)
        {
            // Play refreshes at once only while the stop sprite is shown at time zero, or while
            // the pause sprite is shown. Otherwise the current frame stays until the next Update.
            if ((timespan == 0 && spriteDatas.stopSprite != null && sprite == spriteDatas.stopSprite) || (spriteDatas.pauseSprite != null && sprite == spriteDatas.pauseSprite))
            {
                FreshSprite();
            }
        }
    }

    [ContextMenu("Pause")]
    public void Pause()
    {
        playing = false;
        if (spriteDatas != null && spriteDatas.pauseSprite != null)
        {
            sprite = spriteDatas.pauseSprite;
        }
    }

    [ContextMenu("Stop")]
    public void Stop()
    {
        // Rewinds, so a later Play starts from frame 0.
        timespan = 0;
        spriteIndex = 0;
        playing = false;
        if (spriteDatas != null && spriteDatas.stopSprite != null)
        {
            sprite = spriteDatas.stopSprite;
        }
    }




}
