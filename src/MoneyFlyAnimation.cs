using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an amount of money flying up for a second.
/// </summary>
public class MoneyFlyAnimation : MonoBehaviour
{
    public Text moneyText;

    public void startAnimation(int amount)
    {
        gameObject.SetActive(true);
        moneyText.text = "+" + amount;
        CancelInvoke("Hide");
        Invoke("Hide", 1);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
