// Stand-in for the ad manager (Admob, Chartboost and Unity Ads banners and interstitials): the ad
// networks are not rebuilt, so each call writes one line saying what it would show or hide.
using UnityEngine;

public static class TsAdsManager
{
    public static void InitializeAdmobInterstitial() { Debug.Log("Ads: Admob interstitial loaded"); }
    public static void HideAdmob() { Debug.Log("Ads: Admob banner hidden"); }
    public static void VisibleAdmob() { Debug.Log("Ads: Admob banner shown"); }
    public static void ShowAdmobInterstitial() { Debug.Log("Ads: Admob interstitial shown"); }
    public static void ShowChartboost() { Debug.Log("Ads: Chartboost ad shown"); }
    public static void ShowUnityAd() { Debug.Log("Ads: Unity ad shown"); }
}
