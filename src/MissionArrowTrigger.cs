/*
 * Holds a show flag; its trigger handler does nothing.
 */
using UnityEngine;

public class MissionArrowTrigger : MonoBehaviour
{
    public bool show;

    void OnTriggerEnter(Collider other)
    {

    }
}
