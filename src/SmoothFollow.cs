using UnityEngine;

/// <summary>
/// Follow camera: eases each frame to the view point of the chosen name, a child of its target.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public string cameraName;
    public float damping = 5;
    private Transform view;

    public void ChangeCameraByName(string name, bool atOnce = false)
    {
        cameraName = name;
        view = target != null ? target.Find(name) : null;
        if (atOnce && view != null)
        {
            transform.position = view.position;
            transform.rotation = view.rotation;
        }
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        if (view == null || !view.IsChildOf(target))
            view = target.Find(cameraName);
        if (view == null)
            return;
        transform.position = Vector3.Lerp(transform.position, view.position, damping * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, view.rotation, damping * Time.deltaTime);
    }
}
