using UnityEngine;

/// <summary>
/// A step whose area loads cargo onto the disc, or unloads it to the area.
/// </summary>
public class CargoAreaMissionNode : MissionNode
{
    public bool unloadToCargoArea;
}
