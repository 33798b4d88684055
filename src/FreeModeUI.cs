/*
 * At Start, shows the freeModeUI objects and hides the nomalModeUI objects when the stored
 * free-mode flag is set, and does the reverse otherwise.
 */
using UnityEngine;

public class FreeModeUI : MonoBehaviour {

	public GameObject[] freeModeUI;
	public GameObject[] nomalModeUI;

	// Use this for initialization
	void Start () {
		SetModeUI (ModeInfo.GetSington ().IsInFreeMode ());
	}
	

	public void SetModeUI(bool isFreeMode)
	{
		for (int i = 0; i < freeModeUI.Length; ++i) {
			freeModeUI [i].gameObject.SetActive (isFreeMode);		
		}

		for (int i = 0; i < nomalModeUI.Length; ++i) {
			nomalModeUI[i].SetActive (!isFreeMode);
		}

	}
}
