/*
 * Destroys itself on Start. If it overlaps another RoadPoint while next is unset, it takes that
 * point's next and destroys the other.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour {
    public RoadPoint next;
    void Start()
    {
        Destroy(gameObject);
    }
    void LoadCar()
    {
    }
    void Update()
    {

    }
    void OnDrawGizmos()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (next == null&&other.GetComponent<RoadPoint>())
        {
            next = other.GetComponent<RoadPoint>().next;
            GameObject.Destroy(other.gameObject);
        }
    }
}
