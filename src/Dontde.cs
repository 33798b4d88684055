/*
 * Keeps its object alive across scene loads; a context menu action deletes every active object
 * named Tree.
 */
using UnityEngine;

public class Dontde : MonoBehaviour {

	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}


    [ContextMenu("fgfgd")]
    void DestroyTrees()
    {
        while (GameObject.Find("Tree")!=null)
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
