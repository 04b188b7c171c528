/*
 * On Start, runs Init, then loads AdsId, setting IsReady once loaded.
 */
using UnityEngine;

public class Video_AdClass : AdsClass
{
    void Start()
    {
        Init();
        AdNetwork.Load(AdsId, () => IsReady = true);
    }
}
