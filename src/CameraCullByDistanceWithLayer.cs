using UnityEngine;

/// <summary>
/// A cull distance for one layer, applied to the camera on this object.
/// </summary>
public class CameraCullByDistanceWithLayer : MonoBehaviour
{
    public string layerName = "Default";
    public float cullDistance = 300;

    public void SetCullDistance()
    {
        Camera targetCamera = GetComponent<Camera>();
        int layer = LayerMask.NameToLayer(layerName);
        if (targetCamera == null || layer < 0)
            return;
        float[] distances = targetCamera.layerCullDistances;
        distances[layer] = cullDistance;
        targetCamera.layerCullDistances = distances;
    }
}
