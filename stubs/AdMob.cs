// Stand-in for AdMob (GoogleMobileAds.Api): there is no ad network here. LoadAd fills at once, or
// fails while noFill is on; Show counts and logs the ad, and the viewer closes it at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public static bool noFill;
        public static int shown;
        bool m_Loaded;

        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request)
        {
            m_Loaded = !noFill;
            if (noFill) AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        }
        public bool IsLoaded() => m_Loaded;
        public void Show()
        {
            shown++;
            m_Loaded = false;
            Debug.Log("interstitial ad shown");
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() => m_Loaded = false;
    }
}
