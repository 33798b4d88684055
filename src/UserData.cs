/// <summary>
/// The player's progress: the level chosen, money, fuel, and the vehicles used (prefab names under
/// Resources "Bus/").
/// </summary>
public class UserData
{
    public int nowlevel = 1;
    public int money;
    public float gameOil = 100;
    public string nowScene = "ingame";
    public string nowCar = "CityBus";
    public string nowLoader = "CraneTruck";
}
