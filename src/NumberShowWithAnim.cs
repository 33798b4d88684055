using UnityEngine;
using System.Collections;
using UnityEngine.UI;



/// <summary>
/// Shows a coin total and counts the displayed number up or down to each new value; subclasses
/// override DoUpdate to poll the source.
/// </summary>
public class NumberShowWithAnim : MonoBehaviour {
	public Text text;
	int money=232;
	bool firstEnter = true;

	bool FreshFlag = true;//刷新锁 刷新时为false

	Coroutine updateRoutine;

	void Start () {
		
	}

	//开始计时
	public virtual void OnEnable()
	{
		StartUpdate ();
	}
	//停止计时
	public virtual void OnDisable()
	{
		StopUpdate ();
		// Deactivation also stops a running count before its callback, so the lock is lifted here
		// and the next value is shown at once.
		FreshFlag = true;
		firstEnter = true;
	}


	public void StartUpdate()
	{
		updateRoutine = StartCoroutine (DoUpdate ());
	}
	public void StopUpdate()
	{
		if (updateRoutine != null)
			StopCoroutine (updateRoutine);
		updateRoutine = null;
	}
	public virtual IEnumerator DoUpdate()
	{
		yield return null;
	}
		
	public static class CoroutineUtil
	{
		public static IEnumerator WaitForRealSeconds(float time)
		{
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// 触发显示金币动效
	/// </summary>
	/// <param name="targetNumber"></param>
	public void FreashCoins(int targetNumber)
	{
		// While an animation runs, new values are ignored; the poll calls again later, so the
		// latest value is still reached.
		if (!FreshFlag)
			return;

		// On the first call the text jumps straight to the value, so there is no count-up from the
		// initial 232.
		if(firstEnter==true)
		{
			text.text = targetNumber.ToString ();
			money = targetNumber;
			firstEnter = false;
		}

		if(targetNumber!=money)
		{
			FreshFlag = false;

			money=targetNumber;
			// Starts from the text on screen, which must be a plain integer or int.Parse throws.
			int startValue=int.Parse(text.text);


			StartCoroutine (DoAnim (text,startValue,targetNumber,1, delegate() {
				FreshFlag=true;
			} ));

			MasterAudio.PlaySound("GetReward");
		}
	}

	/// <summary> 
	/// 动效 从from变到to 
	/// </summary> 
	/// <param name="numberText">要变动的文本控件</param> 
	/// <param name="from">起始值</param> 
	/// <param name="to">终止值</param> 
	/// <param name="time">动效用时(s)</param> 
	/// <param name="callback">执行完毕后的回调函数</param> 
	/// <returns></returns> 
	public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2f, System.Action callback = null)
	{
		float timer = 0;
		while (timer <= time)
		{
			//当时间停止的时候，使用真实时间;
			if (Time.timeScale == 0f)
			{
				// Scaled delta is zero while the game is paused, which would stall the count.
				timer += Time.unscaledDeltaTime;
			}
			else
			{
				timer += Time.deltaTime;
			}
			// Linear interpolation, e.g. from 100 to 200 over 1s at timer 0.5 shows 150; the last
			// frame can pass time, so the end value is set after the loop.
			numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
			yield return null;
		}
		numberText.text = to.ToString();
		if (callback != null)
			callback();
	}
}
