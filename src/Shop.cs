/*
 * Drives a shop screen. Editor context-menu actions gather the child BuyCashButtons and fill them
 * from parallel lists, while runtime methods add money, play the Buy sound and flash the coin
 * animation, or return to the previous scene.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using System;

public class Shop : MonoBehaviour {
    public GameObject animoney;
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<int> itemsAddCoinCount = new List<int>();
    public List<int> itemsTempAddCoinCount = new List<int>();
    public int hotCount = 3;
	void Start () {


	}


    //在编辑器下获得所有购买点的列表
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());
        // Sorting by sibling index makes list position match hierarchy order, which is the index
        // FillInfos uses into every parallel list.
        cashButtons.Sort((a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });
    }
    [ContextMenu("FillInfos")]
    //在编辑器下填充所有购买点的信息
    public void FillInfos()
    {

        // Each parallel list must hold at least cashButtons.Count entries, because entry i of each
        // is written to button i.
        for (int i = 0; i < cashButtons.Count; i++)
        {

            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin = itemsAddCoinCount[i];
            cashButtons[i].tempAddCoin = itemsTempAddCoinCount[i];
            cashButtons[i].FillInfo();
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            // Only the last hotCount buttons show the hot badge: with 6 buttons and hotCount 3,
            // that is indexes 3 to 5.
            if (i < cashButtons.Count - hotCount)
            {
                cashButtons[i].hotImage.gameObject.SetActive(false);
            }
            else
            {
                cashButtons[i].hotImage.gameObject.SetActive(true);
            }
        }

    }
    //返回按钮
    public void Back()
    {
        // Returning to Garage goes through the Loading scene; any other previous scene passes 2.0
        // to ChangeScene.StartChange.
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName, 2.0f);
        }
    }
    void OnBuy1()
    {
        
    }
    void OnBuy2()
    {
        
    }
    void OnBuy3()
    {
        
    }
    void OnBuy4()
    {
        
    }
    void OnBuy5()
    {
        
    }
    void OnBuy6()
    {
        
    }

    #region Test
    public void ChangeCoin(int count)
    {
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
    }
    #endregion
    public void GainCount(int count)
    {
        animoney.SetActive(true);
        UITween.ShowTween("animoney");
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
        // hideAnimoney is called by name after 0.5 seconds, so renaming it breaks the Invoke.
        Invoke("hideAnimoney", 0.5f);
    }
    public void hideAnimoney()
    {
        UITween.HideTween("animoney");
        animoney.SetActive(false);
    }
}
