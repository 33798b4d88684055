/*
 * Each frame, shows OilAdder's oil percentage and refill countdown. It raises a warning while
 * OilAdder cannot update oil and the user's gameOil is at or below oilWarningLimitMin. The warning
 * plays a sound, shows warningFlag and vibrates, spaced by vibrateIntervalTimeLimit. The OnBuyOil
 * notification spawns the oil-adding canvas from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class OilShowPanel : MonoBehaviour
{
	public Text pesentText;
	public Image pesentImage;
	public Text remainText;
	public GameObject warningFlag;
	public string warningSoundName;
	private AudioSource warningEffect;
	public float oilWarningLimitMin = 5f;
	public bool useDeviceVibrate = true;
	public float vibrateIntervalTimeLimit = 2f;
	/// <summary>
	/// Because this starts at -1, with the default 2s limit the first vibration can come once
	/// Time.time passes 1.
	/// </summary>
	private float lastVibrateTime = -1f;

	public bool CheckWarningFlag ()
	{
		if (OilAdder.GetSington ().CanUpdateOil ())
			return false;
		if (Main.Sington ().GetUserData ().gameOil <= oilWarningLimitMin)
			return true;
		else
			return false;
	}

	public void ToggleWarning (bool flag)
	{
		//音效控制
		if (flag)
		{
			// The sound source is fetched once, kept, and restarted only after it stops, so
			// calling this every frame does not stack sounds.
			if (warningEffect == null)
				warningEffect = Main.PlaySoundEffect (warningSoundName);
			if (warningEffect != null && !warningEffect.isPlaying)
				warningEffect.Play ();
		}
		else
		{
			if (warningEffect != null && warningEffect.isPlaying)
				warningEffect.Stop ();
		}

		//UI闪烁
		if (warningFlag != null && warningFlag.activeSelf != flag)
			warningFlag.SetActive (flag);
		//震动
		if (useDeviceVibrate && flag && Time.time - lastVibrateTime > vibrateIntervalTimeLimit)
		{
			Handheld.Vibrate ();
			lastVibrateTime = Time.time;
		}
	}

	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnBuyOil");
	}

	void Update ()
	{
		ToggleWarning (CheckWarningFlag ());
		FreshData ();
	}

	public void FreshData ()
	{
		float remainAddoilTime = OilAdder.GetSington ().remainAddoilTime;
		OilAdder.GetSington ().SetTime (remainText, remainAddoilTime);

		pesentText.text = ((int)OilAdder.GetSington ().OilPesent ()).ToString () + "%";
		// OilPesent is on a 0–100 scale: 45.7 shows "45%" and a fill of 0.457.
		pesentImage.fillAmount = OilAdder.GetSington ().OilPesent () / 100f;
	}

	public void OnBuyOil ()
	{
		Instantiate (Resources.Load ("OilAddCanvas"));
	}
}
