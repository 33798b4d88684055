/*
 * Counts the triangles of the meshes on this object, or also on its children, and writes the total
 * into the object's name after a colon. CountTriangle rebuilds both component lists, sums the
 * triangles of MeshFilter and SkinnedMeshRenderer shared meshes, and hands the total to
 * RenameWithCountNumber, which swaps any earlier count suffix for the new one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 三角形数量计数器
/// </summary>
public class TriangleCounter : MonoBehaviour
{
    /// <summary>
    /// 包含子类的
    /// </summary>
    public bool includeChildrend = false;

    /// <summary>
    /// 包含 未激活对象
    /// </summary>
    public bool includeInactive;

    /// <summary>
    /// 网格列表
    /// </summary>
    public List<MeshFilter> filterList = new List<MeshFilter>();

    /// <summary>
    /// 蒙皮列表
    /// </summary>
    public List<SkinnedMeshRenderer> skinMesh = new List<SkinnedMeshRenderer>();

    /// <summary>
    /// 计数
    /// </summary>
    [ContextMenu("CountTriangle")]
    public void CountTriangle()
    {
        // Both lists are rebuilt on each call, so they always show what the last count used.
        filterList.Clear();
        skinMesh.Clear();

        if (includeChildrend)
        {
            // The child search also returns components on this object itself; includeInactive only
            // matters here, not in the single-object branch.
            filterList.AddRange(this.gameObject.GetComponentsInChildren<MeshFilter>(includeInactive));
        }
        else
        {
            MeshFilter filter = this.gameObject.GetComponent<MeshFilter>();
            if (filter != null)
            {
                filterList.Add(filter);
            }
        }

        int triangle = 0;

        for (int i = 0; i < filterList.Count; i++)
        {
            if (filterList[i].sharedMesh != null)
            {
                // The triangle array holds three vertex indices per triangle, so 36 entries count
                // as 12 triangles, as on a cube.
                triangle += filterList[i].sharedMesh.triangles.Length / 3;
            }
        }

        if (includeChildrend)
        {
            skinMesh.AddRange(this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(includeInactive));
        }
        else
        {
            SkinnedMeshRenderer skin = this.gameObject.GetComponent<SkinnedMeshRenderer>();
            if (skin != null)
            {
                skinMesh.Add(skin);
            }
        }

        for (int i = 0; i < skinMesh.Count; i++)
        {
            if (skinMesh[i].sharedMesh != null)
            {
                // Skinned meshes are counted from their shared mesh in the same way and added to
                // the same total.
                triangle += skinMesh[i].sharedMesh.triangles.Length / 3;
            }
        }

        RenameWithCountNumber(triangle);
    }

    /// <summary>
    /// 重命名对象
    /// </summary>
    public void RenameWithCountNumber(int num)
    {
        // Cuts the name at its first colon, so "Rock:120" becomes "Rock" and then "Rock:98"; a
        // name such as "A:B" loses its "B" as well.
        int index = this.gameObject.name.IndexOf(":");

        if (index != -1)
        {
            this.gameObject.name = this.gameObject.name.Substring(0, index);
        }

        this.gameObject.name = this.gameObject.name + ":" + num;
    }
}
