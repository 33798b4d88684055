/*
 * Fills inspector lists with what a terrain uses, when FreshData is run from the context menu. It
 * reads the target terrain's data and rebuilds the lists of tree prototype prefabs, splat
 * textures, distinct detail meshes and textures, and the sorted distinct prototype indices that
 * the placed trees refer to, and it stores the tree instance count. Each list is cleared before
 * refilling, so running it again replaces rather than appends.
 */
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 地形使用的数据视图显示
/// <para>使用方式， 添加改脚本，点击数据刷新即可</para>
/// </summary>
public class TerrainDataViewer : MonoBehaviour
{


    public Terrain targetTerrain;
    public List<GameObject> prefabs = new List<GameObject>();
    public int treeCount;
    public Transform treeInstanceRoot;
    public List<Texture2D> terrainTextures = new List<Texture2D>();

    public List<int> treeId = new List<int>();
    public List<GameObject> detailObject = new List<GameObject>();
    public List<Texture> detailTexture = new List<Texture>();

    public List<int> createTreeId = new List<int>();

    /// <summary>
    /// 地形树木的信息显示
    /// </summary>
    [System.Serializable]
    public class TerrainTree
    {
        public string name;
        public Vector3 position;
        public float rotation;
        public GameObject prefab;
        public float widthScale;
        public float heightScale;
        public int index;

        /// <summary>
        /// Tree instance positions are stored normalized to the terrain size, so each axis is
        /// scaled back to terrain-local units; x 0.5 on a terrain 1000 wide becomes 500.
        /// </summary>
        public TerrainTree(TreeInstance instance, Terrain terrain)
        {
            position = instance.position;
            position.x *= terrain.terrainData.size.x;
            position.y *= terrain.terrainData.size.y;
            position.z *= terrain.terrainData.size.z;

            rotation = instance.rotation;
            index = instance.prototypeIndex;
            // The prototype index selects an entry of the terrain's tree prototype array, whose
            // prefab is kept for display.
            prefab = terrain.terrainData.treePrototypes[instance.prototypeIndex].prefab;

            widthScale = instance.widthScale;
            heightScale = instance.heightScale;

            // The label takes the form "prefabName --> index".
            name = prefab.name + " --> " + index;
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it picks the Terrain
    /// on the same object, leaving the field null if there is none.
    /// </summary>
    public void Reset()
    {
        targetTerrain = this.gameObject.GetComponent<Terrain>();
    }

    [ContextMenu("FreshData")]
    public void FreshData()
    {
        // Without a terrain nothing is refreshed and the lists keep their old contents.
        if (targetTerrain != null)
        {
            TreePrototype[] treePrototypes = targetTerrain.terrainData.treePrototypes;

            prefabs.Clear();

            for (int i = 0; i < treePrototypes.Length; i++)
            {
                prefabs.Add(treePrototypes[i].prefab);
            }

            treeCount = targetTerrain.terrainData.treeInstanceCount;

            terrainTextures.Clear();
            for (int i = 0; i < targetTerrain.terrainData.splatPrototypes.Length; i++)
            {
                terrainTextures.Add(targetTerrain.terrainData.splatPrototypes[i].texture);
            }


            detailObject.Clear();
            detailTexture.Clear();

            for (int i = 0; i < targetTerrain.terrainData.detailPrototypes.Length; i++)
            {
                // Null entries are skipped, and the Contains check keeps each mesh only once even
                // when several prototypes share it.
                if (targetTerrain.terrainData.detailPrototypes[i].prototype != null && detailObject.Contains(targetTerrain.terrainData.detailPrototypes[i].prototype) == false)
                {
                    detailObject.Add(targetTerrain.terrainData.detailPrototypes[i].prototype);
                }

                if (targetTerrain.terrainData.detailPrototypes[i].prototypeTexture != null && detailTexture.Contains(targetTerrain.terrainData.detailPrototypes[i].prototypeTexture) == false)
                {
                    detailTexture.Add(targetTerrain.terrainData.detailPrototypes[i].prototypeTexture);
                }
            }

            treeId.Clear();


            // Walks every placed tree and collects each prototype index once, showing which
            // prototypes are actually in use.
            for (int i = 0; i < targetTerrain.terrainData.treeInstanceCount; i++)
            {
                if (!treeId.Contains(targetTerrain.terrainData.treeInstances[i].prototypeIndex))
                {
                    treeId.Add(targetTerrain.terrainData.treeInstances[i].prototypeIndex);
                }
            }

            // Sorted ascending, so an index list gathered as 3, 0, 1 reads 0, 1, 3.
            treeId.Sort();
        }
    }

}
