using UnityEngine;

/// <summary>
/// 地形设置工具
/// <para>添加该脚本 ， 填写场景中地形</para>
/// <para>将能通过射线检测 </para>
/// </summary>
public class TerrainPlaneSetter : MonoBehaviour
{ 
    /// <summary>
    /// 目标设置地形
    /// </summary>
    public Terrain targetTerrain;

    /// <summary>
    /// 地形碰撞器
    /// </summary>
    private TerrainCollider terrainCollider;

    /// <summary>
    /// 目标表面模具碰撞器
    /// </summary>
    public Collider targetShadeCollider;

    /// <summary>
    /// 位移/旋转 单位
    /// </summary>
    public Vector3 targetUnit = Vector3.one;

    /// <summary>
    /// 间隔时间
    /// </summary>
    public float interval = 0.25f;

    /// <summary>
    /// 检测高度偏移量
    /// </summary>
    public float detectHighOffset = 1000;

    /// <summary>
    /// 设置模式
    /// </summary>
    public TerrainSetterMode setterMode;

    /// <summary>
    /// 设置的模式
    /// </summary>
    public enum TerrainSetterMode
    {
        /// <summary>
        /// 使用目标高度 
        /// </summary>
        TargetHeight,
        /// <summary>
        /// 只升高
        /// </summary>
        OnlyIncreaseHeight,
        /// <summary>
        /// 只降低
        /// </summary>
        OnlyDecreaseHeigh,
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        targetShadeCollider = this.gameObject.GetComponent<Collider>();
    }

    /// <summary>
    /// 刷新目标单位
    /// </summary>
    [ContextMenu("FreshUnit")]
    public void FreshUnit()
    {
        // One heightmap sample step in local units. For example, a size of 1000 with a resolution
        // of 513 gives about 1.95 per index. Height is stored normalized 0 to 1, so the y unit is
        // the full terrain height.
        targetUnit.x = targetTerrain.terrainData.size.x / (targetTerrain.terrainData.heightmapResolution - 1);
        targetUnit.y = targetTerrain.terrainData.size.y;
        targetUnit.z = targetTerrain.terrainData.size.z / (targetTerrain.terrainData.heightmapResolution - 1);       
    }

    /// <summary>
    /// 设置地形高度
    /// </summary>
    public Vector3 SetTerrainHeight(Vector3 worldPosition , TerrainSetterMode mode = TerrainSetterMode.TargetHeight)
    {       
        // 判断 位置时候存在 在地形高度数据区域

        Vector3 terrainPosition = WorldToTerrainPostion(worldPosition);      

        // Writes only when the rounded sample index lies inside the heightmap on both axes and the
        // mode allows the change. The returned position is the same either way.
        if (IsAvailableIndex(terrainPosition.x, targetTerrain.terrainData.heightmapResolution) &&
            IsAvailableIndex(terrainPosition.z, targetTerrain.terrainData.heightmapResolution) &&
            IsAvailableHeight(terrainPosition,mode)
        )
        {
            // Writes a single heightmap sample. SetHeights takes the x index first and the z index
            // second, and the value must be a normalized height.
            targetTerrain.terrainData.SetHeights((int)terrainPosition.x, (int)terrainPosition.z, new float[,] { { terrainPosition.y } });
        }

        return terrainPosition;
    }


    /// <summary>
    /// 否是满足目标条件
    /// </summary>
    /// <param name="terrainPosition"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public bool IsAvailableHeight(Vector3 terrainPosition , TerrainSetterMode mode = TerrainSetterMode.TargetHeight)
    {
        bool isAvailable = false;        

        // TargetHeight always passes without reading the current height.
        if(isAvailable == false && mode == TerrainSetterMode.TargetHeight)
        {
            isAvailable = true;
            return isAvailable;
        }

        // 获取目标位置的地形高度
        float currentHeight = GetTerrainHeight(((int)terrainPosition.x) , ((int)terrainPosition.z));

        // Equal heights are rejected in both one-way modes, so nothing is written when the height
        // would not change.
        if (isAvailable == false && mode == TerrainSetterMode.OnlyIncreaseHeight &&currentHeight < terrainPosition.y)
        {
            isAvailable = true;
        }

        if (isAvailable==false&&mode == TerrainSetterMode.OnlyDecreaseHeigh && currentHeight > terrainPosition.y)
        {
            isAvailable = true;
        }



        return isAvailable;
    }

    /// <summary>
    /// 检测是否在可用范围
    /// </summary>
    /// <param name="value">检测值</param>
    /// <param name="heightmapReSolution">heightmapResolution</param>
    /// <returns></returns>
    public bool IsAvailableIndex(float value, int heightmapReSolution)
    {
        // Valid sample indices run from 0 to resolution - 1.
        if (value >=0 && value < heightmapReSolution)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 世界坐标转化为 Terrain 坐标
    /// </summary>
    /// <param name="worldPosition"></param>
    /// <returns></returns>
    public Vector3 WorldToTerrainPostion(Vector3 worldPosition)
    {
        Vector3 transformPosition = targetTerrain.transform.InverseTransformPoint(worldPosition);

        // x and z are rounded to the nearest heightmap index. y stays fractional as a normalized
        // height. This depends on FreshUnit having filled targetUnit from the current terrain
        // size.
        transformPosition = new Vector3(Mathf.RoundToInt(transformPosition.x / targetUnit.x), transformPosition.y / targetUnit.y, Mathf.RoundToInt(transformPosition.z / targetUnit.z));


        return transformPosition;
    }


    /// <summary>
    /// Terrain 坐标转化为 世界坐标，只需给水平Index 坐标
    /// </summary>
    /// <param name="x">水平坐标</param>
    /// <param name="y">垂直坐标</param>
    /// <returns></returns>
    public Vector3 TerrainToWorldPosition(int x, int y)
    {
        Vector3 terrainLocalPosition = new Vector3(x, GetTerrainHeight(x, y), y);
        return TerrainToWorldPosition(terrainLocalPosition);
    }

    /// <summary>
    /// 获取地形高度
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private float GetTerrainHeight(int x , int y)
    {
        // GetHeights takes the x index first, and the returned array is indexed as [y, x]. With a
        // 1x1 block only [0, 0] exists.
        return targetTerrain.terrainData.GetHeights(x, y, 1, 1)[0, 0];
    }

    /// <summary>
    /// Terrain 坐标转化为 世界坐标
    /// </summary>
    /// <param name="terrainPosition"></param>
    /// <returns></returns>
    public Vector3 TerrainToWorldPosition(Vector3 terrainPosition)
    {
        // Inverse of WorldToTerrainPostion, except that the index rounding cannot be undone.
        Vector3 positionResult = new Vector3(terrainPosition.x * targetUnit.x, terrainPosition.y * targetUnit.y, terrainPosition.z * targetUnit.z);
        positionResult = targetTerrain.transform.TransformPoint(positionResult);
        return positionResult;
    }




    /// <summary>
    /// 测试设置地形形状
    /// </summary>
    [ContextMenu("SetTerrainPlane")]
    public void SetTerrainPlane()
    {
        RaycastHit hit;
        int resolution = targetTerrain.terrainData.heightmapResolution;
        for (int x = 0; x < resolution; x++)
        {
            for (int y = 0; y < resolution; y++)
            {
                // Casts down from detectHighOffset above each sample; a hit on the target surface sets the terrain there.
                if (Physics.Raycast(TerrainToWorldPosition(x, y) + Vector3.up * detectHighOffset, -Vector3.up, out hit) && IsAvailableCollider(hit))
                {
                    SetTerrainHeight(hit.point, setterMode);
                }
            }
        }
    }

    /// <summary>
    /// 是否可用碰撞器
    /// </summary>
    /// <param name="hit"></param>
    /// <returns></returns>
    private bool IsAvailableCollider(RaycastHit hit)
    {
        bool available = false;
        // Accepts the target collider itself or any collider on one of its descendants.
        if (hit.collider == targetShadeCollider)
        {
            available = true;
        }else if (hit.collider.transform.IsChildOf(targetShadeCollider.transform))
        {
            available = true;
        }
        return available;
    }


    /// <summary>
    /// 获取对应 位置的 高度信息
    /// </summary>
    /// <returns></returns>
    [ContextMenu("GetToTargetPositionHeight")]
    public float GetToTargetPositionHeight()
    {
        float testHeight = this.GetTerrainHeight(testXIndex , testYIndex);

        Debug.Log("Height :" + testHeight);

        return testHeight;
    }

    /// <summary>
    /// 根据 目标位置高度 来 更改目标点在世界坐标的位置
    /// </summary>
    [ContextMenu("SetToTestPosition")]
    public void SetToTestPosition()
    {
        // Moves the test transform onto the terrain surface at the test index.
        testTransform.position = TerrainToWorldPosition(new Vector3(testXIndex, GetToTargetPositionHeight(), testYIndex));
    }

    /// <summary>
    /// 根据 目标点在世界坐标的位置 来 更改 目标位置高度
    /// </summary>
    [ContextMenu("SetToTestHeight")]
    public void SetToTestHeight()
    {
        // Writes the terrain sample under the test transform using the chosen setter mode.
        SetTerrainHeight(testTransform.position , setterMode);
    }

    /// <summary>
    /// 测试目标点
    /// </summary>
    public Transform testTransform;

    /// <summary>
    /// 测试目标点水平方向坐标
    /// </summary>
    public int testXIndex;
    /// <summary>
    /// 测试目标点垂直方向坐标
    /// </summary>
    public int testYIndex;

   

}
