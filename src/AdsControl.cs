/*
 * Survives scene loads. On a remove-ads purchase it stores Remove_Ads as 1 before calling
 * IAPRemoveAds on each registered ad controller, so controllers that read the flag already see it.
 */
using UnityEngine;

public class AdsControl : MonoBehaviour
{
    public AdsControlClass[] AdsControl_Arr;

    public void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    public void IAPRemoveAds()
    {
        PlayerPrefs.SetInt("Remove_Ads", 1);
        for (int i=0;i<AdsControl_Arr.Length;i++)
        {
            AdsControl_Arr[i].IAPRemoveAds();
        }
    }
}
