using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The rewarded ad of Yomob's network, taken for a revival; a shown ad is loaded again for the
/// next game.
/// </summary>
public class YomobManage : AdsClass
{
    void Start()
    {
        Init();
        LoadAds();
    }

    void LoadAds()
    {
        AdNetwork.Load(AdsId, () => IsReady = true);
    }

    public override void ShowRewardedAd(UnityAction _Action)
    {
        base.ShowRewardedAd(_Action);
        LoadAds();
    }
}
