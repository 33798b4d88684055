/*
 * Shows the free-mode purchase panel and starts a real-money purchase through SDKManager using
 * freeModeKey. Awake runs ModeInfo's first-launch defaults, so the keys exist before Start reads
 * the unlock state. That state decides whether the locked image or the normal image is shown.
 * After a successful purchase the panel hides, the images are refreshed and interstitial ads are
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModePopPanel : SDKComponent {

	public Text destStar;
	public Text nowStar;
	public Text destStar2;
	public Text nowStar2;
	public Image ProsessSliderImage;
	public Text destStar3;
	public Text freeModeFriceText;
	public GameObject LockFreemodeImage;
	public GameObject nomalFreemodeImage;

	public Text priceText;
	public string freeModePrice = "$3.99";
	public string freeModeKey = "FreeModeKey_6";

	void Awake(){
		ModeInfo.GetSington ().GameStartSet ();
	}

	public void CheckFreeModeIsUnlock(){
		// Exactly one of the two images is active. The unlock state comes from GameConfiguration
		// through ModeInfo.
		if (!ModeInfo.GetSington ().UnlockFreeMode ()) {
			LockFreemodeImage.SetActive (true);
			nomalFreemodeImage.SetActive (false);
		} else {
			LockFreemodeImage.SetActive (false);
			nomalFreemodeImage.SetActive (true);
		}
	}

	// Use this for initialization
	void Start () {
		CheckFreeModeIsUnlock ();
		FreshStarNumber ();
	}


	public void HideFreePanel()
	{
		UITween.HideTween ("FreeModePanel");
	}

	public void FreshStarNumber()
	{
	}


	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem (this, freeModeKey);
	}

	public override void BuySucceeded ()
	{
		// Stores the unlock flag (the key GameConfiguration reads) before the panel refreshes.
		PlayerPrefs.SetInt (ModeInfo.GetSington ().FreeModeIsUnLock, 1);	

		HideFreePanel ();
		CheckFreeModeIsUnlock ();

		SDKManager.Instance ().CloseAdMobeInterstitialAllTheTime ();

	}
}
