/*
 * Chooses how the screen resolution is set when the object wakes. With autoSet on, Awake calls
 * Set, which branches on setType to the mobile-resolution or design-resolution method, and for
 * DontSet only logs a message. The design width and height fields are inspector values for the
 * design resolution.
 */
using UnityEngine;

public class SetScreen : MonoBehaviour
{
    public enum SetScreenType
    {
        DontSet,                   //不设置
        SetMobileResolutionScale,  //设置手机真实分辨率
        SetDesignResolutionScale,  //设置设计分辨率
    }
    public SetScreenType setType = SetScreenType.SetMobileResolutionScale;  //设置屏幕类型，默认设置为手机分辨率

    public int designedWidth = 1280;  //设计分辨率长
    public int designedHight = 768;   //设计分辨率宽
    public bool autoSet = true;       //是否自动设置

    int scaleWidth;     //设计分辨率和手机分辨率宽比值
    int scaleHeight;    //设计分辨率和手机分辨率高比值

    private void Awake()
    {
        if(autoSet)
        {
            Set();
        }
    }

    /// <summary>
    /// 设置分辨率
    /// </summary>
    public void Set()
    {
        // Set reads setType on each call, so it can also be called by hand after changing that
        // field.
        if(setType == SetScreenType.SetDesignResolutionScale)
        {
            SetDesignResolutionScale();
        }
        else if(setType == SetScreenType.SetMobileResolutionScale)
        {
            SetMobileResolutionScale();
        }
        else
        {
            Debug.Log("Don't Set Screen Resolution!");
        }
    }

    /// <summary>
    /// 设置为手机分辨率
    /// </summary>
    public void SetMobileResolutionScale()
    { 
    }

    /// <summary>
    /// 设置为设计分辨率
    /// </summary>
    public void SetDesignResolutionScale()
    {
    }

    /// <summary>
    /// 监听用户切出
    /// </summary>
    /// <param name="paused"></param>
    private void OnApplicationPause(bool paused)
    {
    }

}
