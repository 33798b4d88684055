using UnityEngine;

/// <summary>
/// A parking target. When a vehicle's "ParkCube" stands within radius of the center, the area
/// succeeds, sends "ParkOK" with that cube to its own object and posts "ParkComplete".
/// </summary>
public class ParkArea : MonoBehaviour
{
    public bool succeed;
    public ParkAreaCenter center;
    public float radius = 1.5f;

    void Update()
    {
        if (succeed)
            return;
        Vector3 point = center.transform.position;
        foreach (Transform cube in FindObjectsOfType<Transform>())
        {
            if (cube.name != "ParkCube")
                continue;
            Vector3 offset = cube.position - point;
            offset.y = 0;
            if (offset.magnitude < radius)
            {
                center.target = cube.gameObject;
                succeed = true;
                SendMessage("ParkOK", cube.gameObject);
                NotificationCenter.DefaultCenter.PostNotification(this, "ParkComplete");
                return;
            }
        }
    }
}
