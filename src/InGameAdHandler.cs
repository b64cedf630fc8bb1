/*
 * Requests an interstitial at start; ShowAd shows it unless the ShowAds preference is 0.
 */
using UnityEngine;

public class InGameAdHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SelvatroAds.RequestInterstitial();
    }

    public void ShowAd()
    {
        if (PlayerPrefs.GetInt("ShowAds", 1) == 0) return;
        SelvatroAds.ShowInterstitial();
    }
}
