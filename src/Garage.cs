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

    /// <summary>
    /// Plays on: loads the player's scene, which starts the level or free mode.
    /// </summary>
    public void OnPlay()
    {
        Loading.LoadScene(Main.Sington().GetUserData().nowScene, "Loading");
    }
}
