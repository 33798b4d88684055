using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跟踪 物体中心位置
/// </summary>
public class TransformCenterPositionTrack : MonoBehaviour
{

    /// <summary>
    /// 中心点Transform
    /// </summary>
    public Transform centerTransform;

    /// <summary>
    /// 跟踪列表
    /// </summary>
    public List<Transform> itemList = new List<Transform>();

    /// <summary>
    /// 自动跟踪
    /// </summary>
    public bool autoTrack = true;


    /// <summary>
    /// Last computed center, kept as a field so it shows in the inspector.
    /// </summary>
    public Vector3 position;


    public void Reset()
    {
        centerTransform = transform;
    }

    private void Start()
    {
        // When autoTrack is on, the center is recomputed every frame.
        if (autoTrack)
        {
            TrackCenterPosition();
        }
    }

    private void Update()
    {
        if (autoTrack)
        {
            TrackCenterPosition();
        }
    }

    [ContextMenu("TrackCenterPosition")]
    /// <summary>
    /// 计算并且设置跟踪
    /// </summary>
    public void TrackCenterPosition()
    {
        // With an empty list the center transform is left where it is.
        if (itemList.Count > 0)
        {
            // 初始化最小值为 最大值 方便之后的 最小值获取
            Vector3 minPosition = Vector3.one * float.MaxValue ;

            // 初始化最大值为 最小值 方便之后的 最大值获取
            Vector3 maxPosition = -Vector3.one * float.MaxValue;

            for (int i = 0; i < itemList.Count; i++)
            {
                // 获取 最小值
                minPosition = ClampPosition(minPosition, itemList[i].transform.position, Mathf.Min);

                // 获取最大值
                maxPosition = ClampPosition(maxPosition, itemList[i].transform.position, Mathf.Max);
            }

            // 中心点坐标就是 最大值坐标 与 最小值 坐标的 中间点 也就是 二者相加除以2
            position = (minPosition + maxPosition) / 2;

            // 设置坐标   
            centerTransform.position = position;
        }
    }


    /// <summary>
    /// Lets one helper build both the per-axis minimum and the per-axis maximum through Mathf.Min
    /// or Mathf.Max.
    /// </summary>
    private delegate float compareFunction(float a, float b);
    /// <summary>
    /// 限制坐标
    /// </summary>
    /// <param name="current">当前值</param>
    /// <param name="position">比较坐标点</param>
    /// <param name="compare">比较方式</param>
    /// <returns></returns>
    private Vector3 ClampPosition(Vector3 current, Vector3 position, compareFunction compare)
    {
        // 设置 X 限制
        current.x = compare(current.x, position.x);
        // 设置 Y 限制
        current.y = compare(current.y, position.y);
        // 设置 Z 限制
        current.z = compare(current.z, position.z);

        return current;
    }


}
