// Stand-in for PrefabEvolution's editor marker component, left on objects of nested prefabs.
using UnityEngine;

namespace PrefabEvolution
{
    public class EvolvePrefab : MonoBehaviour
    {
    }
}
