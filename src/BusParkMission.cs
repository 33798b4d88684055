/*
 * Runs a bus stop: a few random passengers are removed at start, then after parking each remaining
 * one walks to the stop's targets in turn. When all have gone inactive, the bus parent is
 * destroyed, the door tween hides and "BusPeopleGoInOver" is posted.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Utility;

public class BusParkMission : MonoBehaviour {

    public List<DancePeople> list;


    public BusRoadInfo info;

    int nowindex;

    bool detect;
	// Use this for initialization
	void Start () {
        // Random.Range on ints excludes the maximum, so 3 or 4 passengers are removed; the list
        // needs at least that many.
        int count = Random.Range(3, 5);
        for (int i = 0; i < count; i++)
        {
            int index = Random.Range(0,list.Count) ;
            Destroy(list[index].gameObject);
            list.RemoveAt(index);
        }
    }

    /// <summary>
    /// Sends the first passenger at once; NextPeople sends the rest every 2 seconds. Scale zero
    /// hides this object without stopping its Update.
    /// </summary>
    void ParkOK(GameObject obj)
    {
        detect = true;
        info = obj.GetComponent<BusRoadInfo>();
        list[nowindex].WalkToTarget(info.list);
		UITween.ShowTween ("OpenBusDoor");
        Invoke("NextPeople",2);
        transform.localScale = Vector3.zero;
    }

    void NextPeople()
    {
        nowindex++;
        if(nowindex < list.Count)
        {
            list[nowindex].WalkToTarget(info.list);
            Invoke("NextPeople", 2);
        }
    }
	// Update is called once per frame
	void Update () {
        if(!detect)
        {
            return;
        }
        // Any active passenger means boarding is still in progress.
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].gameObject.activeSelf)
            {
                return;
            }
        }
        Destroy(transform.parent.gameObject);
        UITween.HideTween("OpenBusDoor");
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
	}
}
