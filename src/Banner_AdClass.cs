/*
 * On Start, runs Init and loads AdsId, setting IsReady; HideBanner hides it.
 */
using UnityEngine;

public class Banner_AdClass : AdsClass
{
    void Start()
    {
        Init();
        AdNetwork.Load(AdsId, () => IsReady = true);
    }

    public void HideBanner()
    {
        AdNetwork.Hide(AdsId);
    }
}
