/*
 * A rewarded-video button that polls SDKManager each frame for ad readiness and swaps its texts
 * and sprite when readiness changes. A click fires the available or the unavailable callbacks, in
 * both plain and button-passing forms. SDKComponent's OnRewardAdCompleted fires the finish
 * callbacks. The button does not start an ad itself; callers do that through the delegates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

///Description: 观看奖励视频按钮
public class RewardWatchAdButton : SDKComponent
{
    /// <summary>
    /// 广告状态
    /// </summary>
    public bool adStateFlag;
    /// <summary>
    /// 广告可用时提示文本
    /// </summary>
    public Text adStateAvailableText;
    /// <summary>
    /// 广告不可用时提示文本
    /// </summary>
    public Text adStateNoAvailableText;
    /// <summary>
    /// 广告提示图片状态
    /// </summary>
    public Image adStateImage;
    /// <summary>
    /// 广告可用时图片
    /// </summary>
    public Sprite availableSprite;
    /// <summary>
    /// 广告不可用时图片
    /// </summary>
    public Sprite noAvailableSprite;
    /// <summary>
    /// 广告可用时
    /// </summary>
    public Action availableAction;
    /// <summary>
    /// 广告不可用时
    /// </summary>
    public Action noAvailableAction;
    /// <summary>
    /// 观看完广告时的回调
    /// </summary>
    public Action finishWatchAdAction;
    /// <summary>
    /// 广告可用时--整个按钮回传
    /// </summary>
    public Action<RewardWatchAdButton> availableActionButton;
    /// <summary>
    /// 广告不可用时--整个按钮回传
    /// </summary>
    public Action<RewardWatchAdButton> noAvailableActionButton;
    /// <summary>
    /// 观看完广告时的回调--整个按钮回传
    /// </summary>
    public Action<RewardWatchAdButton> finishWatchAdActionButton;

    /// <summary>
    /// Awake's SetAdState runs with adStateFlag at its inspector value, false by default, and
    /// copies that value here. The first Update where the SDK reports ready then differs from it
    /// and refreshes the display.
    /// </summary>
    public bool preAdStateFlag = true;
    public bool showNoVailableAdDialog = true;

    private void Awake()
    {
        this.SetAdState();
    }

    private void Update()
    {
        // Polled every frame, but SetAdState runs only on a change. For example, false to true
        // triggers one refresh.
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFlag != adStateFlag)
        {
            SetAdState();
        }
    }

    /// <summary>
    /// The context menu lets the display be refreshed from the inspector.
    /// </summary>
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }
        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
        }

        preAdStateFlag = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        // Uses the readiness from the last Update, not a fresh SDK query.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }
            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }
            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }
            if (showNoVailableAdDialog)
                OnClickNoAvailableVideo();
        }
    }

    public void OnClickNoAvailableVideo()
    {

    }

    public override void OnRewardAdCompleted()
    {
        // Both finish callbacks may be set; the plain one runs first.
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }
}
