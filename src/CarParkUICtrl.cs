/*
 * Holds the level screen's text fields and three panels, which the host wires up and the game rule
 * drives. Win, fail and pause panels start inactive and are only switched on through these
 * methods. The host's run loop watches win and fail through activeSelf to report the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's screen: timer and info texts, goods count, and the win, fail and pause panels.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public Text bestTime;
    public Text infoText;
    public Text infoText2;
    public Text goodsText;
    public Text starMoneyText;
    public Text timeMoneyText;
    public Text starText;
    public Text timeText;
    public GameObject win;
    public GameObject fail;
    public GameObject pause;

    /// <summary>
    /// Seconds as m:ss, e.g. 90 gives "1:30".
    /// </summary>
    public string GetTimeString(float seconds)
    {
        // The cast drops any fraction, so 59.9 gives "0:59". Minutes are not wrapped into hours,
        // so 3600 gives "60:00" and 605 gives "10:05".
        int total = (int)seconds;
        return total / 60 + ":" + (total % 60).ToString("00");
    }

    public void ShowInfo(string text)
    {
        infoText.text = text;
        // The host builds Info inactive, so setting its text alone would not show it.
        infoText.gameObject.SetActive(true);
    }

    public void FreashGoodData(string text)
    {
        goodsText.text = text;
    }

    public void OpenWin()
    {
        win.SetActive(true);
    }

    public void OpenFail()
    {
        fail.SetActive(true);
    }

    public void OpenPause()
    {
        pause.SetActive(true);
    }

    public void ClosePause()
    {
        pause.SetActive(false);
    }

    public void SetWinInfo(int starMoney, int timeMoney, string starInfo, string timeInfo)
    {
        starMoneyText.text = starMoney.ToString();
        timeMoneyText.text = timeMoney.ToString();
        starText.text = starInfo;
        timeText.text = timeInfo;
    }
}
