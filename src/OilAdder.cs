using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lazily created, scene-persistent keeper of the fuel in UserData.gameOil: it falls while
/// decreaseOil is set, and otherwise refills by addOilCount every addOilInterval seconds up to
/// maxOil.
/// </summary>
public class OilAdder : MonoBehaviour
{
    public bool decreaseOil;
    public float remainAddoilTime;
    public float maxOil = 100;
    public float useSpeed = 1;
    public float addOilCount = 10;
    public float addOilInterval = 60;

    private static OilAdder sington;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject singtonObject = new GameObject("OilAdderSington");
            DontDestroyOnLoad(singtonObject);
            sington = singtonObject.AddComponent<OilAdder>();
            sington.remainAddoilTime = sington.addOilInterval;
        }
        return sington;
    }

    void Update()
    {
        UserData data = Main.Sington().GetUserData();
        if (decreaseOil)
        {
            data.gameOil = Mathf.Max(0, data.gameOil - useSpeed * Time.deltaTime);
            remainAddoilTime = addOilInterval;
            return;
        }
        if (!CanUpdateOil())
            return;
        remainAddoilTime -= Time.deltaTime;
        if (remainAddoilTime <= 0)
        {
            data.gameOil = Mathf.Min(maxOil, data.gameOil + addOilCount);
            remainAddoilTime = addOilInterval;
        }
    }

    /// <summary>
    /// True while the oil refills: not in use and below maxOil.
    /// </summary>
    public bool CanUpdateOil()
    {
        return !decreaseOil && Main.Sington().GetUserData().gameOil < maxOil;
    }

    /// <summary>
    /// The oil from 0 to 100.
    /// </summary>
    public float OilPesent()
    {
        return Main.Sington().GetUserData().gameOil / maxOil * 100;
    }

    public void SetTime(Text text, float seconds)
    {
        int total = (int)seconds;
        text.text = total / 60 + ":" + (total % 60).ToString("00");
    }
}
