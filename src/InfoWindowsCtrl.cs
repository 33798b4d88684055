using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message window.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    /// <summary>
    /// Shows the message in a new window under parent.
    /// </summary>
    public static InfoWindowsCtrl AddInfo(GameObject parent, string info, string title, bool showClose, string buttonText)
    {
        GameObject window = new GameObject("InfoWindow");
        window.transform.SetParent(parent.transform, false);
        window.AddComponent<Text>().text = info;
        return window.AddComponent<InfoWindowsCtrl>();
    }
}
