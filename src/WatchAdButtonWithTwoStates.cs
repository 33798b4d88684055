using UnityEngine.Events;

/// <summary>
/// A button with a state for an ad ready and one for none: a click watches a reward ad and invokes
/// OnReward when it completes, or invokes onNoAvailable when no ad is ready.
/// </summary>
public class WatchAdButtonWithTwoStates : SDKComponent
{
    public UnityEvent OnReward = new UnityEvent();
    public UnityEvent onNoAvailable = new UnityEvent();

    public void OnClick()
    {
        if (SDKManager.Instance().IsRewardAdReady())
            SDKManager.Instance().WatchRewardAd(this);
        else
            onNoAvailable.Invoke();
    }

    public override void OnRewardAdCompleted()
    {
        OnReward.Invoke();
    }
}
