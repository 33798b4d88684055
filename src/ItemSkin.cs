/*
 * Swaps a placeholder scenery object for a random skin prefab in the "Garage" scene, using
 * SceneChanger's index. ChangeSkin loads the ItemSkin on the "Skin/"+type prefab and uses the
 * entry at that index. It either drops the placeholder or spawns a variant under the same parent
 * with the same scale, and it destroys the placeholder in both cases.
 */
using UnityEngine;
[System.Serializable]
public class ItemSkinMember
{
    public string skinName;
    public GameObject[] skinList;
    public float density=1;
    public GameObject GetNewItem()
    {
        return skinList[Random.Range(0, skinList.Length)];
    }
}
public class ItemSkin : MonoBehaviour {
    public ItemSkinMember[] skinList;
    public static ItemSkin loadSkinItem;
    public string type="Tree";
	// Use this for initialization
	void Start () {
        if (Application.loadedLevelName == "Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
	}

    public void ChangeSkin(int index)
    {
        loadSkinItem = Resources.Load<GameObject>("Skin/" + type).GetComponent<ItemSkin>();
        // density is a keep chance. With 0.7, a roll above 0.7 (about 30% of cases) destroys the
        // placeholder and spawns nothing. With 1 the placeholder is never dropped.
        if (Random.Range(0f, 1f) > loadSkinItem.skinList[index].density)
        {
            Destroy(this.gameObject);
            return;
        }
        GameObject newItem = (GameObject)Instantiate(loadSkinItem.skinList[index].GetNewItem(), this.transform.position, this.transform.rotation);
        newItem.transform.parent = this.transform.parent;
        newItem.transform.localScale = this.transform.localScale;
        Destroy(this.gameObject);
    }
}
