using UnityEngine;

/// <summary>
/// Fills the vehicle's cargo zones, one item each, with random ruined cars then random cargo.
/// </summary>
public class CargoZoneInVehicleRandom : MonoBehaviour
{
    public GameObject[] ruinCars;
    public GameObject[] cargos;

    public void CreateRandomCargo(int ruinCarCount, int cargoCount)
    {
        CargoZoneInVehicle[] zones = GetComponentsInChildren<CargoZoneInVehicle>(true);
        int zone = 0;
        Place(ruinCars, ruinCarCount, zones, ref zone);
        Place(cargos, cargoCount, zones, ref zone);
    }

    void Place(GameObject[] items, int count, CargoZoneInVehicle[] zones, ref int zone)
    {
        for (int i = 0; i < count && zone < zones.Length && items.Length > 0; i++, zone++)
        {
            GameObject item = (GameObject)Instantiate(items[Random.Range(0, items.Length)]);
            item.transform.SetParent(zones[zone].transform, false);
        }
    }
}
