/*
 * Switches a touch axis button between forward (+1) and reverse (-1) and shows only the matching
 * image. OnUp and OnDown are the entry points, and the images' objects are also activated or
 * deactivated when useGameObjectActive is set.
 */
using UnityEngine;

public class DirCtrl : MonoBehaviour {
    public UnityStandardAssets.CrossPlatformInput.AxisTouchButton button;
    public UnityEngine.UI.Image dButton;
    public UnityEngine.UI.Image rButton;    
    public bool useGameObjectActive = true;
	void Start () {
	
	}

    public void OnUp()
    {
        ToggleDirCtrl(true);
    }

   

    public void OnDown()
    {
        ToggleDirCtrl(false);
    }

    public void ToggleDirCtrl(bool upFlag)
    {
        button.axisValue = upFlag ? 1 : -1;
        dButton.enabled = !upFlag;
        rButton.enabled = upFlag;
		if (useGameObjectActive)
		{
			dButton.gameObject.SetActive(!upFlag);
			rButton.gameObject.SetActive(upFlag);
		}
    }
}
