// Stand-in for the game's ad service (AdsManager): not the service, and it shows no ads. Each call
// only prints which ad call the game made.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    static void Say([CallerMemberName] string call = null) => Console.WriteLine("ad: " + call);

    public void HideBanner() => Say();
    public void ShowBannerAtTop() => Say();
    public void ShowSmartBannerAtTop() => Say();
    public void nativeadd() => Say();
    public void nativeadddestroy() => Say();
    public void ShowInterstitial() => Say();
    public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp() => Say();
    public void FailAd_2_Heyzapp_Admob_Unity_Applovin_Startapp() => Say();
}
