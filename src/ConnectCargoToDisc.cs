/*
 * On ParkOK, moves a cargo between a disc and the cargo area. Unloading takes the disc's current
 * cargo and clears it, while loading hands targetCargo to the disc. In both cases the cargo is
 * reparented and snapped to cargoRoot.
 */
using UnityEngine;

public class ConnectCargoToDisc : MonoBehaviour {
    public DiscControl targetDisc;
    public Cargocontrol targetCargo;
    public Transform cargoRoot;
    public CargoAreaMissionNode cargoAreaMission;
	void ParkOK (GameObject target) {
        targetDisc = target.GetComponentInParent<DiscControl>();
        if (cargoAreaMission.unloadToCargoArea)
        {
            targetCargo = targetDisc.currentCargo;
            targetDisc.SetDisCargo(null);
			// The disc's cargo area trigger moves up by the cargo's height when unloading, and
			// down by the same amount when loading.
			targetDisc.cargoAreaTrigger.Translate(Vector3.up * targetCargo.height);
        }
        else
        {
            cargoRoot = targetDisc.cargoConnectRoot;
            targetDisc.cargoRotationAdjustRoot.rotation=Quaternion.Euler(Vector3.up*targetCargo.transform.eulerAngles.y);
            targetDisc.SetDisCargo(targetCargo);
			targetDisc.cargoAreaTrigger.Translate(-Vector3.up * targetCargo.height);
        }
        targetCargo.transform.SetParent(cargoRoot,true);
        targetCargo.transform.localPosition = Vector3.zero;
        targetCargo.transform.localRotation = Quaternion.identity;

	}
}
