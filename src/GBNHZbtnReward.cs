using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A rewarded-video button. GBNHZshowReward invokes onShow when the reward is given; rewardType
/// 0 also adds 100 coins.
/// </summary>
public class GBNHZbtnReward : MonoBehaviour
{
    public UnityEvent onShow = new UnityEvent();
    public int rewardType;
    public GameObject loading;

    public void ShowRewardedVideo()
    {
        loading.SetActive(true);
        // On an object of its own, since it destroys its object when done.
        GBNHZshowReward reward = new GameObject("GBNHZshowReward").AddComponent<GBNHZshowReward>();
        reward.btn = gameObject;
        reward.rewardType = rewardType;
    }

    public void EndLoading()
    {
        loading.SetActive(false);
    }
}
