/*
 * Road map tile that static-batches its child geometry soon after waking. ChooseRotateRandom loads
 * a shared rotation table from the 0Road or 90Road prefab, chosen by is90. It finds the entry
 * whose inMap equals the given vector, picks one of its exits at random, and sets the tile's yaw
 * and outMapVec from that exit.
 */
using UnityEngine;

[System.Serializable]
public class MapData
{
    public Vector2 inMap;
    public float[] outRotate;
    public Vector2[] outMap;
}
public class Map : MonoBehaviour {
    public bool easy;
    public bool medium;
    public bool hard;
    Renderer[] list;
    public MapData[] mapDatas;
    public bool is90;
    public Vector2 outMapVec;
	// Use this for initialization
	void Awake () {
        list = this.transform.GetComponentsInChildren<Renderer>();
        // Combine runs 0.1 s after Awake rather than inside it. The cached renderer list serves
        // the visibility toggles.
        Invoke("BatchObj", 0.1f);
	}
    void Start()
    {

    }
   
    void BatchObj()
    {
        StaticBatchingUtility.Combine(this.gameObject);
       
    }
    void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }
    public void ChooseRotateRandom(Vector2 mapVec)
    {
        if(!is90)
            mapDatas=Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        else
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        for (int i = 0;i<mapDatas.Length;i++)
        {
            if (mapDatas[i].inMap == mapVec)
            {
                // outRotate and outMap are read with the same index, so both arrays need the same
                // length. If no entry matches, the rotation and outMapVec stay unchanged.
                int index = Random.Range(0, mapDatas[i].outMap.Length);
                this.transform.eulerAngles = new Vector3(0,  mapDatas[i].outRotate[index], 0);
                outMapVec = mapDatas[i].outMap[index];
                return;
            }
        }
    }
    void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
        }
    }
}
