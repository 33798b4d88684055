using System;
using UnityEngine;

/// <summary>
/// The crane on a crane truck: ChangeControl gives the crane control or takes it back, then calls
/// back.
/// </summary>
public class CraneControl : MonoBehaviour
{
    public bool canControl;
    public Transform craneCameraTarget;

    public void ChangeControl(bool flag, Action callback)
    {
        canControl = flag;
        if (callback != null)
            callback();
    }
}
