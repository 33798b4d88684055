/*
 * Changes this object's position, rotation or scale once per Adjust call, by adding, multiplying
 * or replacing with a configured vector. The CurrentValue property maps the chosen property and
 * space to the matching transform field for reading and writing. Adjust reads it, combines the
 * value with adjustValue and writes it back; for additive moves and turns in Self or Global space
 * it uses Translate and Rotate instead. The three enums pick the property, the calculation and the
 * space.
 */
using UnityEngine;


/// <summary>
/// Transform 可调整属性
/// </summary>
public enum TransformProperties
{
    /// <summary>
    /// 位置
    /// </summary>
    Position,

    /// <summary>
    /// 旋转
    /// </summary>
    Rotaition,

    /// <summary>
    /// 缩放
    /// </summary>
    Scale,
}

/// <summary>
/// Transform 调整计算方式
/// </summary>
public enum TransformAdjustCalculation
{
    /// <summary>
    /// 增量
    /// </summary>
    plus,
    /// <summary>
    /// 乘积
    /// </summary>
    multiply,
    /// <summary>
    /// 指定值
    /// </summary>
    SetValue,
}

/// <summary>
/// Transform 调整 空间方式
/// </summary>
public enum TransformAdjustSpace
{
    /// <summary>
    /// Treated like Local when values are read or written, but in additive mode it moves and turns
    /// along the object's own axes.
    /// </summary>
    Self,
    /// <summary>
    /// Reads and writes world position and rotation; for scale it still uses the local scale.
    /// </summary>
    Global,
    Local,
}


/// <summary>
/// 修改目标物体参数
/// </summary>
public class TransformAdjust : MonoBehaviour
{
    /// <summary>
    /// 目标属性
    /// </summary>
    public TransformProperties targetProperties;

    /// <summary>
    /// 计算类型
    /// </summary>
    public TransformAdjustCalculation targetCaculation;

    /// <summary>
    /// 目标调整数值
    /// </summary>
    public Vector3 adjustValue;

    /// <summary>
    /// 目标空间类型
    /// </summary>
    public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;
   

    /// <summary>
    /// 当前数值 
    /// </summary>
    public Vector3 CurrentValue
    {
        // Self and Local both read local values; Global reads world values.
        get
        {
            if(targetProperties == TransformProperties.Position)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return transform.localPosition;
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                    return transform.position;
                }
            }
            else
            if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    // Rotations are exposed as Euler angles in the 0 to 360 range, so a tilt of
                    // -30 reads as 330.
                    return transform.localRotation.eulerAngles;
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                    return transform.rotation.eulerAngles;
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return transform.localScale;
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                    // Scale has no world setter here, so the Global case also reads the local
                    // scale.
                    return transform.localScale;
                }
            }

            // Reached only when targetSpace holds none of the three defined values.
            return Vector3.zero;
        }
        // Mirrors the getter: the same property and space pick the same transform field, and a
        // value outside the enum writes nothing.
        set
        {
            if(targetProperties == TransformProperties.Position)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    transform.localPosition = value;
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                   transform.position = value;
                }
            }else
            if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    // The Euler vector is turned back into a quaternion, so values outside 0 to
                    // 360 wrap around.
                    transform.localRotation = Quaternion.Euler(value);
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                    transform.rotation = Quaternion.Euler(value);
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    transform.localScale = value;
                }
                else
                if (targetSpace == TransformAdjustSpace.Global)
                {
                    transform.localScale = value;
                }
            }

       
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 调整 目标参数
    /// </summary>
    [ContextMenu("Adjust")]
    public void Adjust()
    {
        // Stays zero unless a branch below fills it; any calculation value outside the enum leaves
        // the transform untouched.
        Vector3 resultValue = new Vector3();

        // 获取当前的 目标属性数值
        Vector3 currentValue = CurrentValue;

        if (targetCaculation == TransformAdjustCalculation.plus)
        {
            if (targetSpace == TransformAdjustSpace.Local)
            {
                // Local addition works on local values, so adjustValue (0,1,0) raises the object
                // by one unit relative to its parent.
                resultValue = adjustValue + currentValue;
                CurrentValue = resultValue;
            }
            else
            if (targetSpace == TransformAdjustSpace.Self)
            {
                if (targetProperties == TransformProperties.Position)
                {
                    // Translate in Self space moves along the object's own axes, so (0,0,1) moves
                    // it one unit along its forward direction.
                    transform.Translate(adjustValue, Space.Self);
                }else if(targetProperties == TransformProperties.Rotaition)
                {
                    transform.Rotate(adjustValue , Space.Self);
                }
                else
                {
                    // Scale has no Translate or Rotate equivalent, so it is added to the local
                    // scale directly.
                    resultValue = adjustValue + currentValue;
                    CurrentValue = resultValue;
                }
            }
            else
            {      
                if (targetProperties == TransformProperties.Position)
                {
                    // In Global space the move and turn follow the world axes whatever the
                    // object's orientation.
                    transform.Translate(adjustValue, Space.World);
                }
                else if (targetProperties == TransformProperties.Rotaition)
                {
                    transform.Rotate(adjustValue, Space.World);
                }
                else
                {
                    resultValue = adjustValue + currentValue;
                    CurrentValue = resultValue;
                }
            }
        }
        else if (targetCaculation == TransformAdjustCalculation.multiply)
        {
            // Multiplication is per axis for every property and space; local scale (2,1,1) times
            // (0.5,3,1) gives (1,3,1), and rotations multiply their 0 to 360 angles.
            resultValue.x = currentValue.x * adjustValue.x;
            resultValue.y = currentValue.y * adjustValue.y;
            resultValue.z = currentValue.z * adjustValue.z;
            CurrentValue = resultValue;
        }
        else if (targetCaculation == TransformAdjustCalculation.SetValue)
        {
            // Replaces the value outright; for position in Global space this places the object at
            // adjustValue in world coordinates.
            resultValue = adjustValue;
            CurrentValue = resultValue;
        }
    }
}
