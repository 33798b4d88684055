/*
 * Counts objects named good inside this trigger and posts GoodChange on each entry or exit. The
 * goods are moved out from under this hierarchy at start, so they no longer follow its transform.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {
    public int totleGoods=0;
    public Transform[] goods;
	void Start () {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].parent = transform.root.parent;
        }
	}



    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }


    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
