using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cargo zone on a vehicle; the live zones are listed.
/// </summary>
public class CargoZoneInVehicle : MonoBehaviour
{
    public static List<CargoZoneInVehicle> truckCargoZoneList = new List<CargoZoneInVehicle>();

    void OnEnable()
    {
        truckCargoZoneList.Add(this);
    }

    void OnDisable()
    {
        truckCargoZoneList.Remove(this);
    }
}
