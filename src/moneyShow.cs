using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class moneyShow : NumberShowWithAnim {

	public enum moneyType
	{
		money,
	}

	public moneyType _moneyType;

	public override void OnEnable()
	{
		base.OnEnable ();
	}
	//停止计时
	public override void OnDisable()
	{
		base.OnDisable ();
	}

	public override IEnumerator DoUpdate()
	{
		// Shows the current money at once, then polls every half second.
		FreashCoins(Main.Sington().GetUserData().money);
		while (true)
		{
			if (Time.timeScale == 0f)
			{
				// WaitForSeconds uses scaled time and would never finish while paused, so real
				// time is used.
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
			}
			else
			{
				// Counted each frame, so a pause that starts during the wait switches it to real time.
				for (float t = 0; t < 0.5f; t += Time.timeScale == 0f ? Time.unscaledDeltaTime : Time.deltaTime)
					yield return null;
			}
			FreashCoins(Main.Sington().GetUserData().money);
		}
	}
}
