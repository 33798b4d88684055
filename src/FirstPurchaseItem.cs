/*
 * Sells a one-time purchase tied to one car slot. Start hooks the attached Button to OnPurchase
 * and runs CheckBuy. CheckBuy blocks buying, hides buyButton and shows mask when that car is
 * already unlocked. BuySucceeded may stop interstitial ads, fires purchaseReward and logs the
 * sale.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class FirstPurchaseItem : SDKComponent
{

	public string purchaseId = string.Empty;
	public bool removeAds = true;
	public float price;
	public Image icon;
	public Text addText;
	public Text priceText;
	public Transform buyButton;
	public Transform mask;
	public int number;
	/// <summary>
	/// Stays true unless CheckBuy runs with buyButton assigned and finds the car unlocked.
	/// </summary>
	private bool availableFlag = true;
	public UnityEvent purchaseReward = new UnityEvent();



	public FirstPurchaseItem ()
	{
	
	}

	public void Start ()
	{
		gameObject.GetComponent<Button> ().onClick.AddListener (OnPurchase);
		CheckBuy();
	}

	public void OnPurchase ()
	{
		if (availableFlag) {
			SDKManager.Instance().BillItem(this,purchaseId );
		}
	}

	public override void BuySucceeded ()
	{



		Debug.Log (this.gameObject.name + "-> purchased _> Removead : " + removeAds);
			
		if (this.removeAds) {
	
			SDKManager.Instance ().CloseAdMobeInterstitialAllTheTime ();
		}
		if (purchaseReward != null) {
			purchaseReward.Invoke ();
		}

		//发送购买成功事件

		if (GoogleAnalyticsV4.instance) {
			
			// Price uses two decimals, so 1.5 is logged as "1.50".
			GoogleAnalyticsV4.instance.LogEvent (">>Scene:" + Application.loadedLevelName + ">>FirstPurchasePanel", Application.loadedLevelName, "this.gameObject.name:" + this.gameObject.name + ":" + purchaseId + ":" + this.price.ToString ("f2"), 0);

		}

	}

	public void CheckBuy ()
	{
		if (buyButton) {

			// number indexes Garage.cars_ALL, so a Garage must exist in the scene and the index
			// must be in range.
			if (FindObjectOfType<Garage> ().cars_ALL [number].isunlcok)
				availableFlag = false;
			else 
				availableFlag = true;
			buyButton.gameObject.SetActive (availableFlag);
			if (mask != null) {
				mask.gameObject.SetActive (!availableFlag);
			}
		}
	}





}
