// Stand-in for the Google Mobile Ads SDK (AdMob): no ad service is reached; a load succeeds for
// any ad unit id but an empty one, and an ad shown, hidden or destroyed is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Succeeds at once for any non-empty id, while the real SDK loads over the network and
        /// IsLoaded turns true only once that load completes.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("AdMob: interstitial ad shown (" + adUnitId + ")");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        /// <summary>
        /// Raises OnAdLoaded or OnAdFailedToLoad before returning, whereas the real SDK raises them
        /// later, when the request completes.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
            }
            else
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            Debug.Log("AdMob: banner ad shown at the " + position);
        }

        public void Hide()
        {
            Debug.Log("AdMob: banner ad hidden");
        }

        public void Destroy()
        {
            Debug.Log("AdMob: banner ad destroyed");
        }
    }
}
