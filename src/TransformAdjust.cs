/*
 * Applies one operation between adjustValue and the position, rotation or scale of this transform:
 * add, per-axis multiply, per-axis divide, or set. CurrentValue chooses the property and the
 * space: Self and Local both use local values, any other space uses world values, and scale always
 * uses localScale. Adjust stores the previous value in oldValue before writing, and UndoLastAdjust
 * swaps the current and stored values, so a second undo reapplies the adjustment. oldValue is
 * private and starts at zero, so an undo before any Adjust writes zero.
 */
using UnityEngine;

////調整Transform的值
////要先設定好調整要套用的動作為 加法/乘法/除法
////一次只有一個動作(若需要多個動作則需要設置多個)
public class TransformAdjust : MonoBehaviour
{
    /// <summary>
    /// 設定需要調整的屬性值
    /// </summary>
    public TransformProperties targetProperties;
    /// <summary>
    /// 設定需要調整的數值
    /// 
    /// 序列(New Value) = 序列 (oldValue) (+/*//) 調整的值 (targetCaculation)
    /// + = add
    /// * = multiply
    /// / = divide
    /// </summary>
    public TransformAdjustCalculation targetCaculation;

    /// <summary>
    /// 設定調整的數值
    ///  
    /// 序列(New Value) = 序列 (oldValue) (+/*//) 調整的值 (adjustValue+targetCaculation)
    /// + = add
    /// * = multiply
    /// / = divide
    /// </summary>
    public Vector3 adjustValue;

    /// <summary>
    /// 設定調整的空間
    /// </summary>
    public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;

    /// <summary>
    /// 原始數值紀錄
    /// </summary>
    private Vector3 oldValue = Vector3.zero;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("Adjust")]
    public void Adjust()
    {
        // Captured before any write so that UndoLastAdjust can restore it; if no branch below
        // matches, nothing is written, but oldValue is still refreshed.
        oldValue = CurrentValue;

        Vector3 newValue;
        if (targetCaculation == TransformAdjustCalculation.add)
        {
            newValue = adjustValue + oldValue;
            CurrentValue = newValue;
        }
        else if (targetCaculation == TransformAdjustCalculation.multiply)
        {
            // A component-wise product; for example, scale (1, 2, 1) times (2, 2, 2) gives (2, 4,
            // 2).
            newValue.x = oldValue.x * adjustValue.x;
            newValue.y = oldValue.y * adjustValue.y;
            newValue.z = oldValue.z * adjustValue.z;
            CurrentValue = newValue;
        }
        else if (targetCaculation == TransformAdjustCalculation.Divide)
        {
            // Starts from the old value, so any axis whose divisor is within float.Epsilon of zero
            // is left unchanged; for example, (4, 6, 8) divided by (2, 0, 4) gives (2, 6, 2).
            newValue = oldValue;
            if (Mathf.Abs(adjustValue.x) > float.Epsilon)
            {
                newValue.x = oldValue.x / adjustValue.x;
            }
            if (Mathf.Abs(adjustValue.y) > float.Epsilon)
            {
                newValue.y = oldValue.y / adjustValue.y;
            }
            if (Mathf.Abs(adjustValue.z) > float.Epsilon)
            {
                newValue.z = oldValue.z / adjustValue.z;
            }
            CurrentValue = newValue;
        }else if (targetCaculation == TransformAdjustCalculation.SetValue)
        {
            // SetValue ignores the old value and writes adjustValue directly.
            newValue = adjustValue;
            CurrentValue = newValue;
        }
    }

    [ContextMenu("UndoLastAdjust")]
    public void UndoLastAdjust()
    {
        // The current value is read back through CurrentValue, so a rotation stored here may be a
        // wrapped Euler form (for example, -30 as 330) of the same orientation.
        Vector3 tempValue = CurrentValue;
        CurrentValue = oldValue;
        oldValue = tempValue;
    }

    //設定與取得目前的數值
    //調整的依據為
    //目標的屬性值(位置/旋轉/縮放) + 需要調整的空間(自己本身的空間/全局空間)
    public Vector3 CurrentValue
    {
        get
        {
            if (targetProperties == TransformProperties.Position)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return this.transform.localPosition;
                }
                else
                {
                    return this.transform.position;
                }

            }
            else if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    // Euler readback lies in the 0–360 range, so add and multiply act on wrapped
                    // angles; for example, -90 reads as 270, and multiplying by 2 gives 540, the
                    // same orientation as 180.
                    return this.transform.localRotation.eulerAngles;
                }
                else
                {
                    return this.transform.rotation.eulerAngles;
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return this.transform.localScale;
                }
                else
                {
                    return this.transform.localScale;
                }
            }


        }
        set
        {
            if (targetProperties == TransformProperties.Position)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    this.transform.localPosition = value;
                }
                else
                {
                   this.transform.position = value;
                }

            }
            else if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    // Euler values are converted back to a quaternion, so angles outside 0–360 are
                    // accepted.
                    this.transform.localRotation = Quaternion.Euler(value);
                }
                else
                {
                    this.transform.rotation = Quaternion.Euler(value);
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    this.transform.localScale = value;
                }
                else
                {
                    this.transform.localScale = value;
                }
            }


        }
    }
}
