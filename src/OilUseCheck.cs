/*
 * Does nothing per frame outside free mode. In free mode it tells OilAdder to drain oil while the
 * oilAxis input is nonzero. With a touch button, the button's axis is set to oilAxis while oil
 * remains and to a blank name once oil is gone, so the button no longer feeds oilAxis.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class OilUseCheck : MonoBehaviour {

	private ThrottleCtrl1 DpadAxis;
	public bool isAxisTouchButton;
	public UnityStandardAssets.CrossPlatformInput.AxisTouchButton axisTouchButton;

	public string oilAxis = "Vertical";

	public bool useOil = true;
	// Use this for initialization
	void Start () {

		if (ModeInfo.GetSington ().IsInFreeMode()) {
			useOil = true;
		} else {
			useOil = false;
		}

		if (isAxisTouchButton) {
			axisTouchButton = GetComponent<UnityStandardAssets.CrossPlatformInput.AxisTouchButton> ();
		} else {
			DpadAxis = GetComponent<ThrottleCtrl1> ();
		}

	}
	
	// Update is called once per frame
	void Update () {

		if (!useOil)
			return;


		CheckUse ();
	}

	public void CheckUse()
	{
		// Any nonzero value, positive or negative, counts as using oil.
		if (CrossPlatformInputManager.GetAxis (oilAxis) != 0.0f) {
			OilAdder.GetSington().decreaseOil = true;
		} else {
			OilAdder.GetSington().decreaseOil = false;
		}
			
		if (OilAdder.GetSington().OilPesent() > 0) {
			if (!isAxisTouchButton) {
				if (DpadAxis == null)
					return;
			} else {
				axisTouchButton.axisName = oilAxis;

			}
		}
		else {			
			if (!isAxisTouchButton) {
				if (DpadAxis == null)
					return;
			} else {
				axisTouchButton.axisName = " ";
			}

		}

	}

}
