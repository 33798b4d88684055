/*
 * Shows either a watch-ad button or a no-ad button, depending on whether the SDK manager reports a
 * rewarded ad as ready. Readiness is checked once in Start and again every frame in Update.
 * Clicking the watch button passes this component to the manager's reward-ad call.
 * OnRewardAdCompleted then fires OnReward, ignoring repeat completions within half a second.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 激励视频组件(不需要任何动画)(广告到位则显示按钮, 否则显示无广告按钮)
/// </summary>
public class WatchADsGetRewardNoWait : SDKComponent
{
    [System.Serializable]
    public class WatchAdEvent : UnityEvent { }//看广告回调

    [Header("观看广告的按钮.")]
    public Button watchAdButton = null;
    [Header("没广告的按钮.")]
    public Button noAdButton = null;

    private bool nowAdState = false;
    private float keepTime = 0;

    /// <summary>
    /// 关键字
    /// </summary>
    public string keyWord = string.Empty;

    /// <summary>
    /// 自动添加按钮响应
    /// </summary>
    public bool autoAddWatchAdButtonEffect = true;

    public WatchAdEvent OnReward = new WatchAdEvent();//看广告回调

    private void Start()
    {
        if (autoAddWatchAdButtonEffect)
        {
            watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
            // The no-ad button gets the same effect component, but with IsAnimate turned off.
            noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
        }

        // 初始化按钮
        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Readiness is polled every frame, so any visibility set elsewhere, including the hiding in
    /// OnRewardAdCompleted, lasts only until the next Update.
    /// </summary>
    private void Update()
    {
        // 更新按钮
        if (SDKManager.Instance().IsRewardAdReady())
        {
            nowAdState = true;
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }

        if (keepTime > 0)
        {
            // Unscaled time keeps this countdown running even when Time.timeScale is zero.
            keepTime -= Time.unscaledDeltaTime;
        }
    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    /// <summary>
    /// 广告完成回调
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        // A second completion arriving, say, 0.2 s after the first returns here without paying out
        // again.
        if (keepTime > 0)
        {
            return;
        }
        keepTime = 0.5f;

        // 先关闭 防止触发了 加载的动画 需要先关掉
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);

        if(OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
