/*
 * Buy button for an in-app product: clicking bills the item key through SDKManager, passing this
 * component. BuySucceeded adds coins and can turn off interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;
    public Text addText;
    public int tempAddCoin;
    public Text tempAddCoinText;
    public float price;
    public Text priceText;
    public Image icon;
    public Image hotImage;
	// Use this for initialization
	void Start () {
       
    }

    public void ClickBuy()
    {
        // Passes itself so the SDK can report the result against this button.
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if(removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }

    /// <summary>
    /// Fills the labels; price is formatted with two decimals, so 0.99 shows "$0.99".
    /// </summary>
    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        if(tempAddCoinText != null)
        {
            tempAddCoinText.text = tempAddCoin.ToString();
        }     
        priceText.text ="$"+ price.ToString("f2");
    }

}
