/*
 * Sets the label once at start: empty in free mode, otherwise "level " followed by the user data's
 * nowlevel value.
 */
using UnityEngine;

public class LevelShow : MonoBehaviour {
    public UnityEngine.UI.Text levelText;
    void Start()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            this.levelText.text = string.Empty;
        }
        else
        {
            this.levelText.text = "level " + Main.Sington().GetUserData().nowlevel;
        }
       
    }
}
