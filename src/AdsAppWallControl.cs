/*
 * Chooses the first ready app-wall ad in Ads_Arr and shows it for a reward, or runs the reward
 * action straight away when the Remove_Ads preference is non-zero. GetRewardAds must be called
 * before ShowRewardedAd, because it is what sets Target_Ads.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdsAppWallControl : AdsControlClass
{
    public AppWall_AdClass[] Ads_Arr;
    private AppWall_AdClass Target_Ads;
    public bool GetRewardAds()
    {
        // Cleared on each call so that an ad chosen earlier is never reused. With an empty array
        // or no ready entry, the result is false.
        Target_Ads = null;
        bool IsReady = false;
        for (int i = 0; i < Ads_Arr.Length; i++)
        {
            if (Ads_Arr[i].GetAdsReady())
            {
                Target_Ads = Ads_Arr[i];
                IsReady = true;
                break;
            }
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
