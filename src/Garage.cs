using UnityEngine;

/// <summary>
/// The garage's cars and whether each is unlocked.
/// </summary>
public class Garage : MonoBehaviour
{
    [System.Serializable]
    public class CarInfo
    {
        public string name;
        public bool isunlcok;
    }

    public CarInfo[] cars_ALL;
}
