using UnityEngine;

/// <summary>
/// Editor helper run from the component context menu; it looks only at components on gameobj
/// itself, not its children.
/// </summary>
public class findMissScript : MonoBehaviour {
public Transform gameobj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("findMissScript1")]
	public void findMissScript1 () {
		//searchall
		MonoBehaviour[] all = gameobj.GetComponents<MonoBehaviour> ();
		//log
		for (int j = 0; j < all.Length; j++) {
						print (all[j]);		
		}


}
}
