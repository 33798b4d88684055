/*
 * Makes sure the CraneCity scene is loaded additively once per run, tracked by the static
 * hasLoadCity flag shared by all instances.
 */
using UnityEngine;

public class CityScene : MonoBehaviour {

    public bool dontDestoy;
	public static bool hasLoadCity = false;
	void Start () 
    {
        if (dontDestoy)
        {
            DontDestroyOnLoad(gameObject);
        }
		CheckCityScene ();
	}

    public static void CheckCityScene()
    {
        if (!hasLoadCity&&GameObject.Find("CraneCity") != null)
        {
            hasLoadCity = true;
        }
		if (!hasLoadCity) {
			Application.LoadLevelAdditive ("CraneCity");
			hasLoadCity = true;
		}
	}
}
