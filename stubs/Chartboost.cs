// Stand-in for the Chartboost SDK, which can't be had here: only what ChartboostManager calls, plus
// the editor's settings, a switch for an ad server with no ad to give, and the player's action on
// an open ad. Like the SDK, it sends its callbacks to the lasting object named "Chartboost".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
    public class CBLocation {
        public static readonly CBLocation Default = new CBLocation();
    }

    public enum CBImpressionError {
        InternetUnavailable,
        NoAdFound
    }

    public static class CBSettings {
        // Filled in by the game's set-up, as the editor would.
        public static string androidAppId;
        public static string androidAppSecret;
        public static string amazonAppId;
        public static string amazonAppSecret;

        public static string getAndroidAppId() {
            return androidAppId;
        }

        public static string getAndroidAppSecret() {
            return androidAppSecret;
        }

        public static string getAmazonAppId() {
            return amazonAppId;
        }

        public static string getAmazonAppSecret() {
            return amazonAppSecret;
        }
    }

    public class Chartboost : MonoBehaviour {
        private static readonly List<Chartboost> components = new List<Chartboost>();
        private static bool interstitialCached;
        private static bool rewardedVideoCached;
        private static CBLocation openAt;
        private static bool openIsRewardedVideo;

        /// <summary>
        /// Stand-in only: the ad server has no ad to give, so every load fails.
        /// </summary>
        public static bool adServerEmpty;

        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        public Chartboost() {
            components.Add(this);
        }

        /// <summary>
        /// Every location shares one cached flag here and the location argument is ignored, unlike
        /// the Chartboost SDK, which keeps a cached ad for each location.
        /// </summary>
        public static bool hasInterstitial(CBLocation location) {
            return interstitialCached;
        }

        public static bool hasRewardedVideo(CBLocation location) {
            return rewardedVideoCached;
        }

        public static void cacheInterstitial(CBLocation location) {
            Cache(location, ref interstitialCached, didCacheInterstitial, didFailToLoadInterstitial);
        }

        public static void cacheRewardedVideo(CBLocation location) {
            Cache(location, ref rewardedVideoCached, didCacheRewardedVideo, didFailToLoadRewardedVideo);
        }

        public static void showInterstitial(CBLocation location) {
            Open(location, ref interstitialCached, false);
        }

        public static void showRewardedVideo(CBLocation location) {
            Open(location, ref rewardedVideoCached, true);
        }

        /// <summary>
        /// Stand-in only: the player clicks the open ad or not, then closes it.
        /// </summary>
        public static void closeAd(bool clicked) {
            var location = openAt;
            if (location == null) return;
            openAt = null;
            if (clicked) {
                Send(openIsRewardedVideo ? didClickRewardedVideo : didClickInterstitial, location);
            }
            Send(openIsRewardedVideo ? didCloseRewardedVideo : didCloseInterstitial, location);
        }

        internal static void Restart() {
            components.Clear();
            interstitialCached = false;
            rewardedVideoCached = false;
            openAt = null;
            adServerEmpty = false;
            didClickInterstitial = null;
            didCloseInterstitial = null;
            didCacheInterstitial = null;
            didClickRewardedVideo = null;
            didCloseRewardedVideo = null;
            didCacheRewardedVideo = null;
            didFailToLoadInterstitial = null;
            didFailToLoadRewardedVideo = null;
        }

        /// <summary>
        /// This stub settles a load at once, inside the call, and raises its callback before
        /// returning; the Chartboost SDK loads over the network and calls back later.
        /// </summary>
        private static void Cache(CBLocation location, ref bool cached, Action<CBLocation> didCache, Action<CBLocation, CBImpressionError> didFail) {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                Fail(didFail, location, CBImpressionError.InternetUnavailable);
            } else if (adServerEmpty) {
                Fail(didFail, location, CBImpressionError.NoAdFound);
            } else {
                cached = true;
                Send(didCache, location);
            }
        }

        private static void Open(CBLocation location, ref bool cached, bool rewardedVideo) {
            if (!cached) return;
            cached = false;
            openAt = location;
            openIsRewardedVideo = rewardedVideo;
        }

        private static bool Listening() {
            return components.Exists(c => c.gameObject.lasting && c.gameObject.name == "Chartboost");
        }

        private static void Send(Action<CBLocation> callback, CBLocation location) {
            if (callback != null && Listening()) callback(location);
        }

        private static void Fail(Action<CBLocation, CBImpressionError> callback, CBLocation location, CBImpressionError error) {
            if (callback != null && Listening()) callback(location, error);
        }
    }
}
