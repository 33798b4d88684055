/// <summary>
/// The vehicle a SetCarPositionNode places: the player's bus, the crane truck, or another vehicle.
/// </summary>
public enum CarType
{
    Bus,
    Crane,
    Other,
}
