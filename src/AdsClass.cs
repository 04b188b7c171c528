/*
 * Base for one ad placement. Init sets the id and GetAdsReady reports IsReady. ShowRewardedAd
 * queues the reward action on Unity_Event and asks AdNetwork to show the ad with GetRewarded as
 * its callback. GetRewarded clears IsReady and, 0.75 seconds later, fires the queued actions and
 * then removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdsClass : MonoBehaviour
{
    public string Android_AdId;
    public string Ios_AdId;
    protected string AdsId;
    public bool IsTest;
    public bool IsReady;
    public TextMesh TT;

    public UnityEvent Unity_Event=new UnityEvent();

    public virtual void Init()
    {
        AdsId = Android_AdId;
        TT = GameObject.Find("TT").GetComponent<TextMesh>();
        print("m_AdsId:"+ AdsId +"__:"+ gameObject.name);
    }

    public virtual bool GetAdsReady()
    {
        return IsReady;
    }

    /// <summary>
    /// Shows the ad through the ad network; once it has been watched, GetRewarded runs the action.
    /// </summary>
    public virtual void ShowRewardedAd(UnityAction _Action)
    {
        Unity_Event.AddListener(_Action);
        AdNetwork.Show(AdsId, GetRewarded);
    }

    public void GetRewarded()
    {
        StartCoroutine(RunEvent());
        // The coroutine yields on its first line, so IsReady is already false by the time the
        // queued actions fire.
        IsReady = false;
    }

    public IEnumerator RunEvent()
    {
        yield return new WaitForSeconds(0.75f);
        if (Unity_Event != null)
        {
            Unity_Event.Invoke();
        }
        Unity_Event.RemoveAllListeners();
    }

    public virtual void TestAdsReady()
    {

    }

    public virtual void TestAdsShow()
    {

    }
}
