/*
 * Common base that lets AdsControl notify every ad controller through one virtual IAPRemoveAds,
 * which does nothing unless overridden.
 */
using UnityEngine;

public class AdsControlClass : MonoBehaviour
{
    public virtual void IAPRemoveAds()
    {

    }
}
