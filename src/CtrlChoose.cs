/*
 * Saves a chosen option index in PlayerPrefs under keyId plus "CtrlType", then shows the matching
 * yess object and hides the rest, while disabling only the matching image. Choose1 to Choose3 save
 * 0, 1 or 2, then post the FreshControlType notification that Start registers for, so each
 * listening instance re-reads the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CtrlChoose : MonoBehaviour
{

    public GameObject[] yess;

    public Image[] images;

    public int nowChoose = 0;

    public string keyId = "vehicle";

    void Start()
    {
        FreshControlType();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshControlType");
    }

    public void OnEnable()
    {
        Debug.Log("OnEnable");
        FreshControlType();
    }

    void FreshControlType()
    {
        // An unset key falls back to 0, the first option.
        nowChoose = GetPlayerPrefs(0);
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
            // A non-empty images array is indexed in step with yess, so it needs at least as many
            // entries.
            if (images.Length > 0)
            {
                images[i].enabled = true;
            }
        }
        yess[nowChoose].SetActive(true);
        if (images.Length > 0)
            images[nowChoose].enabled = false;
    }

    public void Choose1()
    {
        nowChoose = 0;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
    }

    public void Choose2()
    {
        nowChoose = 1;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
    }

    public void Choose3()
    {
        nowChoose = 2;
        SetPlayerPrefs(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshControlType");
    }

    public void SetPlayerPrefs(int value)
    {
        PlayerPrefs.SetInt(keyId + "CtrlType", value);
    }

    public int GetPlayerPrefs(int defaultValue)
    {
        return PlayerPrefs.GetInt(keyId + "CtrlType", defaultValue);
    }
}
