// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no network. Loading marks an ad loaded;
// Show shows it, and an interstitial is then closed at once, raising OnAdClosed.
using System;

namespace GoogleMobileAds.Api
{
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class BannerView
    {
        public bool isLoaded;
        public bool isShowing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            isLoaded = true;
        }

        public void Show()
        {
            isShowing = true;
        }

        public void Hide()
        {
            isShowing = false;
        }
    }

    public class InterstitialAd
    {
        bool m_loaded;
        public bool isDestroyed;
        public int timesShown;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
        }

        public bool IsLoaded()
        {
            return m_loaded && !isDestroyed;
        }

        /// <summary>
        /// Unlike the AdMob plug-in, Show raises OnAdClosed at once with nothing displayed, and an
        /// ad not loaded is silently skipped.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            timesShown++;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            isDestroyed = true;
        }
    }
}
