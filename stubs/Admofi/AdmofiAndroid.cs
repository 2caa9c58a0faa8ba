// Stand-in for the Admofi ad SDK's C# side (not the SDK): no network and no ads. A requested
// interstitial slot becomes ready at once and the SDK calls back the GameObject named
// "AdmofiAndroidManager" with onAdmAdReadyInterstitial; showing a ready slot uses it up and calls
// back onAdmCompleted. Banner calls write the banner's state to the log.
using UnityEngine;

public enum AdmofiAdPlacement { TOP }

public static class AdmofiAndroid
{
    static readonly bool[] ready = new bool[4];

    static void Callback(string method)
    {
        GameObject manager = GameObject.Find("AdmofiAndroidManager");
        if (manager) manager.SendMessage(method, "");
    }

    static void Request(int slot, string adUnitId)
    {
        ready[slot] = true;
        Callback("onAdmAdReadyInterstitial");
    }

    static void Show(int slot)
    {
        if (!ready[slot]) return;
        ready[slot] = false;
        Debug.Log("Admofi: interstitial " + (slot + 1) + " shown");
        Callback("onAdmCompleted");
    }

    public static void requestInterstitalAd1(string adUnitId) { Request(0, adUnitId); }
    public static void requestInterstitalAd2(string adUnitId) { Request(1, adUnitId); }
    public static void requestInterstitalAd3(string adUnitId) { Request(2, adUnitId); }
    public static void requestInterstitalAd4(string adUnitId) { Request(3, adUnitId); }
    public static void showInterstitalAd1() { Show(0); }
    public static void showInterstitalAd2() { Show(1); }
    public static void showInterstitalAd3() { Show(2); }
    public static void showInterstitalAd4() { Show(3); }
    public static bool isReadyInterstitalAd1() { return ready[0]; }
    public static bool isReadyInterstitalAd2() { return ready[1]; }
    public static bool isReadyInterstitalAd3() { return ready[2]; }
    public static bool isReadyInterstitalAd4() { return ready[3]; }

    static void Banner(string state) { Debug.Log("Admofi: banner " + state); }

    public static void createBanner(string adUnitId, AdmofiAdPlacement placement) { Banner("shown at the " + placement.ToString().ToLower()); }
    public static void hideBanner(bool hide) { Banner(hide ? "hidden" : "shown"); }
    public static void destroyBanner() { Banner("destroyed"); }
}
