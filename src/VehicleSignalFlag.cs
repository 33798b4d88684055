using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 灯光类型
/// </summary>
public class VehicleSignalFlag : MonoBehaviour
{
    public enum SignalType
    {
        /// <summary>
        /// 刹车灯
        /// </summary>
        BrakeLight,
        /// <summary>
        /// 功能转向灯
        /// </summary>
        TurnIndicator,
        /// <summary>
        /// 左转向灯
        /// </summary>
        TurnIndicatorLeft,
        /// <summary>
        /// 右转向灯
        /// </summary>
        TurnIndicatorRight,
        /// <summary>
        /// 倒挡灯
        /// </summary>
        ReverseLight,
        /// <summary>
        /// 车灯
        /// </summary>
        HeadLight,
        /// <summary>
        /// 大灯
        /// </summary>
        HeadLightHighBeam,
        /// <summary>
        /// 小灯
        /// </summary>
        HeadLightLowBeam,
    }

    /// <summary>
    /// 灯光类型
    /// </summary>
    public SignalType signalType;

    /// <summary>
    /// 灯光 信号 物体
    /// </summary>
    public List<GameObject> flagItems = new List<GameObject>();

    [ContextMenu("CheckItems")]
    /// <summary>
    /// 检测项目是否为0 ，如果是 则自己本身为唯一的 灯光 信号
    /// </summary>
    public void CheckItems()
    {
        // An empty list makes this object its own single signal object.
        if(flagItems.Count == 0)
        {
            flagItems.Add(this.gameObject);
        }
    }

    /// <summary>
    /// 信号灯控制
    /// </summary>
    /// <param name="flag"></param>
    public void ToggleObject(bool flag)
    {
        ToggleObject(flagItems , flag);
    }

    /// <summary>
    /// 信号灯控制
    /// </summary>
    /// <param name="flag"></param>
    public static void ToggleObject( bool flag , params GameObject[] array)
    {
        ToggleObject(array, flag);
    }

    /// <summary>
    /// 信号灯控制 对象数组
    /// </summary>
    /// <param name="array">对象数组</param>
    /// <param name="flag">开关状态</param>
    public static void ToggleObject(GameObject[] array , bool flag)
    {
        if(array == null)
        {
            return;
        }
        for (int i = 0; i < array.Length; i++)
        {
            ToggleObject(array[i], flag);
        }
    }

    /// <summary>
    /// 信号灯控制 对象列表
    /// </summary>
    /// <param name="list">对象列表</param>
    /// <param name="flag">开关状态</param>
    public static void ToggleObject(List<GameObject> list, bool flag)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            ToggleObject(list[i], flag);
        }
    }

    /// <summary>
    /// 信号灯控制 
    /// </summary>
    /// <param name="obj">对象</param>
    /// <param name="flag">开关状态</param>
    public static void ToggleObject(GameObject obj , bool flag)
    {
        if(obj != null)
        {
            // SetActive is only called when the state actually changes.
            if(obj.activeSelf != flag)
            {
                obj.SetActive(flag);
            }
        }
    }


}
