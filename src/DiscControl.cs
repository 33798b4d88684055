using UnityEngine;

/// <summary>
/// The crane's disc and the cargo it holds.
/// </summary>
public class DiscControl : MonoBehaviour
{
    public Cargocontrol currentCargo;
    public Transform cargoAreaTrigger;
    public Transform cargoConnectRoot;
    public Transform cargoRotationAdjustRoot;

    public void SetDisCargo(Cargocontrol cargo)
    {
        currentCargo = cargo;
    }
}
