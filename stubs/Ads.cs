// Ad stand-in for the interstitial ad class SelvatroAds: no network and no ad. A requested
// interstitial counts as loaded; showing one prints it and counts it.
using System;

public static class SelvatroAds
{
    private static bool loaded;
    public static int shown;

    public static void RequestInterstitial() => loaded = true;

    public static void ShowInterstitial()
    {
        if (loaded)
        {
            shown++;
            Console.WriteLine("Interstitial ad shown (" + shown + ")");
        }
    }
}
