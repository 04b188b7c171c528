using UnityEngine;
using UnityEngine.Events;

public class AppWall_AdClass : AdsClass
{
    void Start()
    {
        Init();
        AdNetwork.Load(AdsId, () => IsReady = true);
    }

    public override void ShowRewardedAd(UnityAction _Action)
    {
        Unity_Event.AddListener(_Action);
        AdNetwork.Show(AdsId, GetRewarded);
    }
}
