/*
 * Static-batches this object's children at start and can keep the object alive across scene loads.
 */
using UnityEngine;
using PrefabEvolution;

public class BatchScene : MonoBehaviour
{
    public bool dontDestoy;
    // Use this for initialization
    void Start()
    {
        StaticBatchingUtility.Combine(gameObject);
        if(dontDestoy)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Editor context-menu action that strips every EvolvePrefab component from the children
    /// immediately.
    /// </summary>
    [ContextMenu("clear")]
    void ClearPre()
    {
       EvolvePrefab[] list = transform.GetComponentsInChildren<EvolvePrefab>();
        for (int i = 0; i < list.Length; i++)
        {
            DestroyImmediate(list[i]);
        }
    }
}
