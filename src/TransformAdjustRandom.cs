using UnityEngine;

/// <summary>
/// 修改目标物体参数  ，随机数值
/// </summary>
public class TransformAdjustRandom : TransformAdjust
{
    /// <summary>
    /// 随机值开始
    /// </summary>
    public Vector3 randomStartValue;

    /// <summary>
    /// 随机值结束
    /// </summary>
    public Vector3 randomEndValue;

    // Start is called before the first frame update
    void Start()
    {
        // Applies a random adjustment once at startup. Further calls from the context menu stack
        // on top of it in plus and multiply modes.
        RandomValue();
    }

    [ContextMenu("RandomValue")]
    /// <summary>
    /// 随机数值
    /// </summary>
    public void RandomValue()
    {
        // 设置 随机数值
        adjustValue = new Vector3(Random.Range(randomStartValue.x, randomEndValue.x), Random.Range(randomStartValue.y, randomEndValue.y), Random.Range(randomStartValue.z, randomEndValue.z));
        Adjust();
    }

}
