// Stand-in for the ad SDKs the game calls: Unity Ads (UnityEngine.Advertisements), Heyzap,
// Chartboost and the Admob wrapper (UM_AdManager, GoogleMobileAdSettings). Ads are kept as state
// (cached/available, banners by id); a video stays on StandIn.AdScreen until the host ends it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class AdScreen
    {
        static string showing = null;
        static Action<string> onEnd = null;

        public static void Show(string what, Action<string> onEnd)
        {
            if (showing != null)
            {
                Debug.Log("Ad screen: " + what + " replaces " + showing + " (its result is never reported)");
            }
            else
            {
                Debug.Log("Ad screen: showing " + what);
            }
            showing = what;
            AdScreen.onEnd = onEnd;
        }

        public static bool End(string result)
        {
            if (showing == null)
            {
                Debug.LogWarning("Ad screen: no ad is on screen");
                return false;
            }
            if (result != "finished" && result != "skipped" && result != "failed")
            {
                Debug.LogWarning("Ad screen: unknown ad result '" + result + "' (finished, skipped or failed)");
                return false;
            }
            string what = showing;
            Action<string> callback = onEnd;
            showing = null;
            onEnd = null;
            Debug.Log("Ad screen: " + what + " ended: " + result);
            if (callback != null)
            {
                callback(result);
            }
            return true;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized = false;
        static string gameId = null;
        static bool testMode = false;

        public static bool isSupported
        {
            // Always true in this stub, unlike Unity Ads, where isSupported reports whether the
            // running platform supports ads.
            get { return true; }
        }

        public static bool isInitialized
        {
            get { return initialized; }
        }

        public static void Initialize(string gameId)
        {
            Initialize(gameId, false);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            // Initialization finishes at once here, while Unity Ads initializes asynchronously and
            // becomes ready later.
            initialized = true;
            Debug.Log("Unity Ads: initialized with game id " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady()
        {
            return initialized;
        }

        /// <summary>
        /// True as soon as Initialize has run, and the zone id is ignored. In Unity Ads, IsReady
        /// reports whether an ad for that placement has loaded.
        /// </summary>
        public static bool IsReady(string zoneId)
        {
            return initialized;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Action<ShowResult> callback = options != null ? options.resultCallback : null;
            string zone = string.IsNullOrEmpty(zoneId) ? "default zone" : "zone " + zoneId;
            if (!initialized)
            {
                Debug.LogWarning("Unity Ads: Show(" + zone + ") before Initialize: failed");
                if (callback != null)
                {
                    callback(ShowResult.Failed);
                }
                return;
            }
            // Unlike Unity Ads, which plays the video and reports when it ends, nothing plays
            // here. The result callback fires only when StandIn.AdScreen.End is called with
            // finished, skipped or failed. Showing another ad before that drops this callback, so
            // the game never hears a result.
            StandIn.AdScreen.Show("Unity Ads video (" + zone + ", game " + gameId + (testMode ? ", test" : "") + ")", result =>
            {
                ShowResult showResult = result == "finished" ? ShowResult.Finished : result == "skipped" ? ShowResult.Skipped : ShowResult.Failed;
                Debug.Log("Unity Ads: " + zone + " result " + showResult);
                if (callback != null)
                {
                    callback(showResult);
                }
            });
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags)
        {
            Debug.Log("Heyzap: started with publisher id " + publisherId + ", flags " + flags);
        }
    }

    public static class HZInterstitialAd
    {
        static bool available = false;

        /// <summary>
        /// In this stub a fetch makes an ad available at once and never fails; a Heyzap fetch loads
        /// over the network asynchronously.
        /// </summary>
        public static void Fetch()
        {
            available = true;
            Debug.Log("Heyzap: interstitial fetched");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        /// <summary>
        /// Only logs and uses up the fetched ad; no full-screen interstitial appears, as it would
        /// with Heyzap.
        /// </summary>
        public static void Show()
        {
            if (!available)
            {
                Debug.LogWarning("Heyzap: no interstitial available to show");
                return;
            }
            available = false;
            Debug.Log("Heyzap: interstitial shown");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool available = false;
        static AdDisplayListener listener = null;

        public static void Fetch()
        {
            available = true;
            Debug.Log("Heyzap: incentivized video fetched");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HZIncentivizedAd.listener = listener;
            Debug.Log("Heyzap: incentivized display listener " + (listener != null ? "set" : "cleared"));
        }

        public static void Show()
        {
            if (!available)
            {
                Debug.LogWarning("Heyzap: no incentivized video available to show");
                return;
            }
            available = false;
            StandIn.AdScreen.Show("Heyzap incentivized video", result =>
            {
                string state = result == "finished" ? "incentivized_result_complete" : "incentivized_result_incomplete";
                Debug.Log("Heyzap: incentivized video " + state + (listener == null ? " (no listener)" : ""));
                if (listener != null)
                {
                    listener(state, "default");
                }
            });
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        static CBLocation defaultLocation = new CBLocation("Default");

        string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public static CBLocation Default
        {
            get { return defaultLocation; }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NetworkFailure,
        NoAdFound,
        SessionNotStarted,
        ImpressionAlreadyVisible
    }

    public static class Chartboost
    {
        static bool started = false;
        static bool autoCache = false;
        static HashSet<string> interstitials = new HashSet<string>();
        static HashSet<string> rewardedVideos = new HashSet<string>();

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static void StartSession()
        {
            if (started)
            {
                return;
            }
            started = true;
            Debug.Log("Chartboost: session started");
            if (didInitialize != null)
            {
                didInitialize(true);
            }
        }

        public static void setAutoCacheAds(bool autoCacheAds)
        {
            StartSession();
            autoCache = autoCacheAds;
            Debug.Log("Chartboost: auto cache " + (autoCache ? "on" : "off"));
        }

        /// <summary>
        /// Caching succeeds at once, with no network load and no failure event, unlike Chartboost.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            StartSession();
            interstitials.Add(location.ToString());
            Debug.Log("Chartboost: interstitial cached at " + location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location.ToString());
        }

        public static void showInterstitial(CBLocation location)
        {
            StartSession();
            if (!interstitials.Remove(location.ToString()))
            {
                Debug.LogWarning("Chartboost: no interstitial cached at " + location);
                return;
            }
            Debug.Log("Chartboost: interstitial shown at " + location);
            if (autoCache)
            {
                cacheInterstitial(location);
            }
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            StartSession();
            rewardedVideos.Add(location.ToString());
            Debug.Log("Chartboost: rewarded video cached at " + location);
            if (didCacheRewardedVideo != null)
            {
                didCacheRewardedVideo(location);
            }
        }

        public static void showRewardedVideo(CBLocation location)
        {
            StartSession();
            if (!rewardedVideos.Contains(location.ToString()))
            {
                Debug.LogWarning("Chartboost: no rewarded video cached at " + location);
                if (didFailToLoadRewardedVideo != null)
                {
                    didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
                }
                return;
            }
            if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location))
            {
                Debug.Log("Chartboost: rewarded video at " + location + " declined by the game");
                return;
            }
            rewardedVideos.Remove(location.ToString());
            StandIn.AdScreen.Show("Chartboost rewarded video at " + location, result =>
            {
                if (result == "finished" && didCompleteRewardedVideo != null)
                {
                    // The reward passed is always 1 here, whatever Chartboost is set up to give
                    // for the location.
                    didCompleteRewardedVideo(location, 1);
                }
                if (didCloseRewardedVideo != null)
                {
                    didCloseRewardedVideo(location);
                }
                if (didDismissRewardedVideo != null)
                {
                    didDismissRewardedVideo(location);
                }
                if (autoCache)
                {
                    cacheRewardedVideo(location);
                }
            });
        }

        public static void showMoreApps(CBLocation location)
        {
            StartSession();
            // Only logs; no more-apps page opens.
            Debug.Log("Chartboost: more apps page shown at " + location);
        }
    }
}

public enum GADBannerSize
{
    BANNER,
    SMART_BANNER,
    IAB_MRECT,
    IAB_BANNER,
    IAB_LEADERBOARD
}

public class GoogleMobileAdSettings : SA.Common.Pattern.Singleton<GoogleMobileAdSettings>
{
    public string Android_BannersUnitId { get; set; } = "";
    public string Android_InterstisialsUnitId { get; set; } = "";
    public string Android_RewardedVideoAdUnitId { get; set; } = "";
    public string IOS_BannersUnitId { get; set; } = "";
    public string IOS_InterstisialsUnitId { get; set; } = "";
    public string IOS_RewardedVideoAdUnitId { get; set; } = "";
    public string WP8_BannersUnitId { get; set; } = "";
    public string WP8_InterstisialsUnitId { get; set; } = "";
    public string WP8_RewardedVideoAdUnitId { get; set; } = "";
}

public static class UM_AdManager
{
    class Banner
    {
        public TextAnchor anchor;
        public GADBannerSize size;
    }

    static bool initialized = false;
    static bool interstitialLoaded = false;
    static int nextBannerId = 1;
    static Dictionary<int, Banner> banners = new Dictionary<int, Banner>();

    public static event Action OnInterstitialClosed;
    public static event Action OnInterstitialLoadFail;
    public static event Action OnInterstitialLoaded;

    public static void ResetActions()
    {
        OnInterstitialClosed = null;
        OnInterstitialLoadFail = null;
        OnInterstitialLoaded = null;
        Debug.Log("Admob: interstitial actions reset");
    }

    public static void Init()
    {
        initialized = true;
        GoogleMobileAdSettings settings = GoogleMobileAdSettings.Instance;
        Debug.Log("Admob: initialized (banner unit '" + settings.Android_BannersUnitId + "', interstitial unit '" + settings.Android_InterstisialsUnitId + "')");
    }

    public static void StartInterstitialAd()
    {
        Debug.Log("Admob: interstitial ads started" + (initialized ? "" : " (not initialized)"));
    }

    /// <summary>
    /// Loading succeeds at once in this stub, so OnInterstitialLoadFail is never raised.
    /// </summary>
    public static void LoadInterstitialAd()
    {
        interstitialLoaded = true;
        Debug.Log("Admob: interstitial loaded");
        if (OnInterstitialLoaded != null)
        {
            OnInterstitialLoaded();
        }
    }

    public static void ShowInterstitialAd()
    {
        if (!interstitialLoaded)
        {
            Debug.LogWarning("Admob: no interstitial loaded to show");
            return;
        }
        interstitialLoaded = false;
        // OnInterstitialClosed fires at once here, whereas Admob raises it only when the user
        // dismisses the ad.
        Debug.Log("Admob: interstitial shown and closed");
        if (OnInterstitialClosed != null)
        {
            OnInterstitialClosed();
        }
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        int id = nextBannerId;
        nextBannerId++;
        Banner banner = new Banner();
        banner.anchor = anchor;
        banner.size = size;
        banners[id] = banner;
        Debug.Log("Admob: banner " + id + " created (" + size + " at " + anchor + ")");
        return id;
    }

    public static void ShowBanner(int id)
    {
        Banner banner;
        if (!banners.TryGetValue(id, out banner))
        {
            Debug.LogWarning("Admob: no banner " + id + " to show");
            return;
        }
        // Only logs; no banner appears on screen, unlike Admob.
        Debug.Log("Admob: banner " + id + " shown (" + banner.size + " at " + banner.anchor + ")");
    }

    public static void HideBanner(int id)
    {
        if (!banners.ContainsKey(id))
        {
            Debug.LogWarning("Admob: no banner " + id + " to hide");
            return;
        }
        Debug.Log("Admob: banner " + id + " hidden");
    }
}
