// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api, .Common, .Api.Mediation[.Vungle])
// and its mediation test suite: the calls ADSController, WinPanelController, LosePanelController
// and GameManager make (not the real SDK; no ad service is contacted). Loads succeed unless a test
// sets MobileAds.FailLoadsForTest; every event is raised from the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Test switch: while true, every ad load fails with OnAdFailedToLoad.</summary>
        public static bool FailLoadsForTest;

        public static void Initialize(string appId)
        {
            EngineHost.Record("ads: initialize " + appId);
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
            EngineHost.Record("ads: iOS app pause on background " + pause);
        }

        /// <summary>Answers a load on the next frame: answer(true) loaded, answer(false) no fill.</summary>
        internal static void AnswerLoad(string what, string adUnitId, AdRequest request, Func<bool> gone, Action<bool> answer)
        {
            // Mediation extras only appear in the record here, and their placements reach no
            // network.
            EngineHost.Record("ads: " + what + " load " + adUnitId
                + string.Concat(request.mediationExtras.Select(e => " with placements " + string.Join(",", e.placements))));
            bool fail = FailLoadsForTest;
            EngineHost.Post(() =>
            {
                if (gone())
                {
                    return;
                }
                EngineHost.Record("ads: " + what + (fail ? " failed to load" : " loaded"));
                answer(!fail);
            });
        }

        /// <summary>
        /// Every failed load in this stub reports this same "No fill" message, while the real SDK
        /// passes on the error it got.
        /// </summary>
        internal static readonly AdFailedToLoadEventArgs NoFill = new AdFailedToLoadEventArgs { Message = "No fill" };
    }

    public class AdRequest
    {
        internal readonly List<Mediation.MediationExtras> mediationExtras;

        private AdRequest(List<Mediation.MediationExtras> mediationExtras)
        {
            this.mediationExtras = mediationExtras;
        }

        public class Builder
        {
            private readonly List<Mediation.MediationExtras> mediationExtras = new List<Mediation.MediationExtras>();

            public Builder AddMediationExtras(Mediation.MediationExtras extras)
            {
                mediationExtras.Add(extras);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(mediationExtras);
            }
        }
    }

    public class AdSize
    {
        public static AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning disable CS0067 // raised only when a user taps the banner, which cannot happen here
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            EngineHost.Record("ads: banner created " + adUnitId + " at " + position);
        }

        public void LoadAd(AdRequest request)
        {
            // Banners are never drawn here: a load only raises OnAdLoaded or OnAdFailedToLoad, and
            // the position is only recorded.
            MobileAds.AnswerLoad("banner", adUnitId, request, () => destroyed, ok =>
            {
                if (ok) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, MobileAds.NoFill);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            EngineHost.Record("ads: banner destroyed");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // raised only when a user taps through the ad, which cannot happen here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            MobileAds.AnswerLoad("interstitial", adUnitId, request, () => destroyed, ok =>
            {
                loaded = ok;
                if (ok) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, MobileAds.NoFill);
            });
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                EngineHost.Record("ads: interstitial show ignored, not loaded");
                return;
            }
            // This interstitial closes by itself: OnAdOpening is raised in one posted step and
            // OnAdClosed in the next, with no user action, whereas a real interstitial stays up
            // until the user dismisses it.
            loaded = false;
            EngineHost.Record("ads: interstitial shown");
            EngineHost.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                EngineHost.Post(() =>
                {
                    EngineHost.Record("ads: interstitial closed");
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                });
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            EngineHost.Record("ads: interstitial destroyed");
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;

        /// <summary>Test switch: while true, Show stops after OnAdStarted until FinishForTest.</summary>
        public static bool HoldShowForTest;

        private bool loaded;
        private bool held;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // raised only when a user taps through the ad, which cannot happen here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            MobileAds.AnswerLoad("rewarded video", adUnitId, request, () => false, ok =>
            {
                loaded = ok;
                if (ok) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, MobileAds.NoFill);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                EngineHost.Record("ads: rewarded video show ignored, not loaded");
                return;
            }
            loaded = false;
            EngineHost.Record("ads: rewarded video shown");
            bool hold = HoldShowForTest;
            EngineHost.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                if (hold)
                {
                    held = true;
                    EngineHost.Record("ads: rewarded video held open");
                }
                else
                {
                    // Without HoldShowForTest the video always plays to its end, so every show
                    // ends with a reward and then OnAdClosed, whereas a real user can close it
                    // early and get no reward.
                    EngineHost.Post(() => Finish(true));
                }
            });
        }

        /// <summary>
        /// Ends a video held open by HoldShowForTest: watched to the end (reward, then close) or
        /// closed early (close only). Returns false when no video is held.
        /// </summary>
        public bool FinishForTest(bool rewarded)
        {
            if (!held)
            {
                return false;
            }
            held = false;
            EngineHost.Post(() => Finish(rewarded));
            return true;
        }

        private void Finish(bool rewarded)
        {
            if (rewarded)
            {
                EngineHost.Record("ads: rewarded video rewarded coins 1");
                // The reward is always 1 "coins" in this stub, while the real SDK reports the type
                // and amount set for the ad unit.
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            }
            EngineHost.Record("ads: rewarded video closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class UnifiedNativeAdEventArgs : EventArgs
    {
        public UnifiedNativeAd nativeAd { get; set; }
    }

    public class AdLoader
    {
        private readonly string adUnitId;

        public event EventHandler<UnifiedNativeAdEventArgs> OnUnifiedNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private AdLoader(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public class Builder
        {
            private readonly string adUnitId;

            public Builder(string adUnitId)
            {
                this.adUnitId = adUnitId;
            }

            /// <summary>
            /// This does nothing here, and the built loader raises OnUnifiedNativeAdLoaded whether
            /// or not it was called.
            /// </summary>
            public Builder ForUnifiedNativeAd()
            {
                return this;
            }

            public AdLoader Build()
            {
                return new AdLoader(adUnitId);
            }
        }

        public void LoadAd(AdRequest request)
        {
            MobileAds.AnswerLoad("native", adUnitId, request, () => false, ok =>
            {
                if (ok) OnUnifiedNativeAdLoaded?.Invoke(this, new UnifiedNativeAdEventArgs { nativeAd = new UnifiedNativeAd() });
                else OnAdFailedToLoad?.Invoke(this, MobileAds.NoFill);
            });
        }
    }

    /// <summary>A loaded native ad: placeholder texts and blank 2x2 textures.</summary>
    public class UnifiedNativeAd
    {
        private readonly Texture2D icon = new Texture2D(2, 2);
        private readonly Texture2D adChoicesLogo = new Texture2D(2, 2);
        private readonly List<Texture2D> images = new List<Texture2D> { new Texture2D(2, 2) };

        internal UnifiedNativeAd()
        {
        }

        public string GetStore()
        {
            return "Store";
        }

        public string GetPrice()
        {
            return "Free";
        }

        public string GetAdvertiserText()
        {
            return "Advertiser";
        }

        public string GetHeadlineText()
        {
            return "Ad headline";
        }

        public string GetBodyText()
        {
            return "Ad body text";
        }

        public string GetCallToActionText()
        {
            return "Install";
        }

        public Texture2D GetIconTexture()
        {
            return icon;
        }

        public Texture2D GetAdChoicesLogoTexture()
        {
            return adChoicesLogo;
        }

        public List<Texture2D> GetImageTextures()
        {
            return images;
        }

        public bool RegisterIconImageGameObject(GameObject gameObject)
        {
            return Register("icon", gameObject);
        }

        public bool RegisterAdChoicesLogoGameObject(GameObject gameObject)
        {
            return Register("ad choices logo", gameObject);
        }

        public bool RegisterBodyTextGameObject(GameObject gameObject)
        {
            return Register("body text", gameObject);
        }

        public bool RegisterCallToActionGameObject(GameObject gameObject)
        {
            return Register("call to action", gameObject);
        }

        public bool RegisterHeadlineTextGameObject(GameObject gameObject)
        {
            return Register("headline", gameObject);
        }

        public bool RegisterImageGameObjects(List<GameObject> gameObjects)
        {
            EngineHost.Record("ads: native registered images (" + (gameObjects == null ? 0 : gameObjects.Count) + ")");
            return true;
        }

        private static bool Register(string part, GameObject gameObject)
        {
            EngineHost.Record("ads: native registered " + part + (gameObject == null ? "" : " " + gameObject.name));
            // This is always true here, while the real register calls return whether the object
            // was registered.
            return true;
        }
    }
}

namespace GoogleMobileAds.Common
{
    // ADSController imports this namespace but uses nothing from it; a type keeps the namespace
    // in the compiled assembly.
    internal static class NamespaceAnchor
    {
    }
}

namespace GoogleMobileAds.Api.Mediation
{
    // A mediation network's settings (here its placements); they reach the network with the
    // request they are added to.
    public abstract class MediationExtras
    {
        internal string[] placements = new string[0];

        public void SetAllPlacements(string[] placements)
        {
            this.placements = placements;
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public class VungleInterstitialMediationExtras : MediationExtras
    {
    }

    public class VungleRewardedVideoMediationExtras : MediationExtras
    {
    }
}

namespace GoogleMobileAdsMediationTestSuite.Api
{
    public static class MediationTestSuite
    {
        public static void Show(string appId)
        {
            // This is only recorded, and no test suite screen opens.
            EngineHost.Record("ads: mediation test suite shown " + appId);
        }
    }
}
