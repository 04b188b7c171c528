/*
 * Picks the first ready interstitial ad and shows it for a reward. With ads removed, GetRewardAds
 * reports ready without picking any ad, and ShowRewardedAd runs the action immediately.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdsInterstitialControl : AdsControlClass
{
    public Interstitial_AdClass[] Ads_Arr;
    private Interstitial_AdClass Target_Ads;
    public bool GetRewardAds()
    {
        Target_Ads = null;
        bool IsReady = false;
        if (PlayerPrefs.GetInt("Remove_Ads") == 0)
        {
            for (int i = 0; i < Ads_Arr.Length; i++)
            {
                if (Ads_Arr[i].GetAdsReady())
                {
                    Target_Ads = Ads_Arr[i];
                    IsReady = true;
                    break;
                }
            }
        }
        else
        {
            // Target_Ads stays null in this branch. ShowRewardedAd checks the same flag, so in
            // this state it never reaches its null check.
            IsReady = true;
        }
        return IsReady;
    }

    public void ShowRewardedAd(UnityAction _Action)
    {
        if (PlayerPrefs.GetInt("Remove_Ads") == 0)
        {
            if (Target_Ads == null)
            {
                Debug.LogError("無廣告卻嘗試調用");
            }
            else
            {
                print("Target_Ads:" + Target_Ads.gameObject.name);
                Target_Ads.ShowRewardedAd(_Action);
            }
        }
        else
        {
            print("已經移除廣告，直接執行獎勵");
            if (_Action != null)
            {
                // Wrapping the action in a throwaway UnityEvent runs it synchronously, without the
                // 0.75 second delay that AdsClass.RunEvent adds.
                UnityEvent m_Event = new UnityEvent();
                m_Event.AddListener(_Action);
                m_Event.Invoke();
                m_Event.RemoveAllListeners();
            }
        }
    }

    public override void IAPRemoveAds()
    {

    }
}
