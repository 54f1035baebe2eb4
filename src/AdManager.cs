using UnityEngine;
using UnityEngine.Advertisements;
using System;

using GoogleMobileAds.Api;

/// <summary>
/// Loads AdMob interstitials and shows Unity Ads videos. Only one instance is expected per scene.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance = null;                //Static instance of AdManager which allows it to be accessed by any other script.
    void Awake()
    {
        // A second instance only logs an error; it is neither destroyed nor used as Instance.
        if (Instance != null)		
            //Check if instance already exists
            Debug.LogError("More than one AdManager found in the scene");
        else
            Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        m_IsNeedRequestInterstitial = true;
        RequestInterstitial();
    }
    private InterstitialAd m_Interstitial;

    /// <summary>
    /// Guards against starting a new load while one is pending or an ad is already loaded.
    /// </summary>
    private bool m_IsNeedRequestInterstitial = true;
    // Returns an ad request with custom ad targeting.
    private void RequestInterstitial()
    {

        if (!m_IsNeedRequestInterstitial)
        {
            return;
        }
        // Cleared before loading; it is set again only on load failure, close, or show, so
        // repeated calls cannot stack requests.
        m_IsNeedRequestInterstitial = false;

        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        // Old handlers are removed before Destroy so a discarded ad cannot fire callbacks into
        // this object.
        if (m_Interstitial != null)
        {
            // Destroy old ad
            m_Interstitial.AdFailedToLoad -= InterstitialAdFailedToLoad;
            m_Interstitial.AdClosed -= InterstitialAdClosed;
            m_Interstitial.Destroy();
            m_Interstitial = null;
        }
        // Create an interstitial.
        m_Interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        m_Interstitial.AdFailedToLoad += InterstitialAdFailedToLoad;
        m_Interstitial.AdClosed += InterstitialAdClosed;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        m_Interstitial.LoadAd(request);
    }
    private void InterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        m_IsNeedRequestInterstitial = true;
    }

    private void InterstitialAdClosed(object sender, EventArgs e)
    {
        m_IsNeedRequestInterstitial = true;
        // Loads the next ad as soon as this one is closed so it is ready for the next call.
        RequestInterstitial();//load next ad;
    }
    public void ShowInterstitial()
    {
        if (IsInterstitialReady())
        {
            m_Interstitial.Show();
            m_IsNeedRequestInterstitial = true;//after show some seconds, will closed, we will request a new one
        }
        else
        {
            if (m_IsNeedRequestInterstitial)
            {
                RequestInterstitial();
            }
        }
    }
    public bool IsInterstitialReady()
    {
        // This check also starts a load when nothing is ready, so polling it keeps ads coming.
        bool loaded = m_Interstitial != null && m_Interstitial.IsLoaded();
        if (!loaded)
        {
            RequestInterstitial();
        }
        return loaded;
    }
    public bool IsVideoReady()
    {
        return Advertisement.IsReady();
    }
    /// <summary>
    /// Shows the default placement; options, with its result callback, is passed on.
    /// </summary>
    public void ShowAdVideo(ShowOptions options)
    {
        if (IsVideoReady())
        {
            Advertisement.Show(options);
        }
    }
}
