/*
 * Adapts the Chartboost SDK to IAdProvider, showing interstitial and rewarded video ads at the
 * default location and reporting each close with a click flag. Initialize creates a persistent
 * GameObject carrying the Chartboost component, subscribes to the SDK's static events and starts
 * caching both ad types. The show methods clear the click flag and block quitting on pause; click
 * callbacks set the flag, and close callbacks re-allow quitting, raise the matching close event
 * and cache the next ad. A failed load schedules a retry that waits for connectivity if offline,
 * or 180 seconds if online.
 */
using System;
using System.Collections;
using ChartboostSDK;
using UnityEngine;

namespace Offers {
    public class ChartboostManager : IAdProvider {
        /// <summary>
        /// Name given to the GameObject created in Initialize.
        /// </summary>
        private const string LISTENER_NAME = "Chartboost";
        /// <summary>
        /// Component on that GameObject; the load-failure handlers start their retry coroutines on
        /// it, so it is set before any SDK event is subscribed.
        /// </summary>
        private Chartboost listener;

        /// <summary>
        /// Shared by both ad types: set by either click callback, cleared by Reset at each show and
        /// copied into the close event args.
        /// </summary>
        private bool wasClick;

        /// <summary>
        /// True only when both the app id and the secret for the configured Android store are
        /// non-empty; a platform value other than Amazon or Google throws instead of returning
        /// false.
        /// </summary>
        public bool IsSupported {
            get {
                var appId = GetAppId();
                var appSecret = GetAppSecret();
                return !String.IsNullOrEmpty(appId) && !String.IsNullOrEmpty(appSecret);
            }
        }

        /// <summary>
        /// Asks the SDK whether an interstitial is cached at the default location and logs the
        /// answer before returning it.
        /// </summary>
        public bool CanShowInterstitial() {
            var value = Chartboost.hasInterstitial(CBLocation.Default);
            Logger.LogFormat("Chartboost: hasInterstitial {0}", "AD_PLUGINS", value);
            return value;
        }

        public bool CanShowRewardedVideo() {
            var value = Chartboost.hasRewardedVideo(CBLocation.Default);
            Logger.LogFormat("Chartboost: hasRewardedVideo {0}", "AD_PLUGINS", value);
            return value;
        }

        /// <summary>
        /// The listener is created first so failure handlers have a component for coroutines, and
        /// handlers are attached before the first cache requests so callbacks from those requests
        /// reach them.
        /// </summary>
        public void Initialize() {
            CreateListener(LISTENER_NAME);

            Chartboost.didClickRewardedVideo += Chartboost_DidClickRewardedVideo;
            Chartboost.didCloseRewardedVideo += Chartboost_DidCloseRewardedVideo;
            Chartboost.didClickInterstitial += Chartboost_DidClickInterstitial;
            Chartboost.didCloseInterstitial += Chartboost_DidCloseInterstitial;
            Chartboost.didCacheInterstitial += ChartboostOnDidCacheInterstitial;
            Chartboost.didCacheRewardedVideo += ChartboostOnDidCacheRewardedVideo;
            Chartboost.didFailToLoadInterstitial += ChartboostOnDidFailToLoadInterstitial;
            Chartboost.didFailToLoadRewardedVideo += ChartboostOnDidFailToLoadRewardedVideo;

            // Prefetch both ad types so the CanShow checks can report true later.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        public void ShowInterstitial() {
            // Clearing the flag first keeps a click on an earlier ad from being reported for this
            // one; quitting on pause stays blocked until the close callback.
            Reset();
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
            Chartboost.showInterstitial(CBLocation.Default);
        }

        /// <summary>
        /// Same sequence as ShowInterstitial, for the rewarded video.
        /// </summary>
        public void ShowRewardedVideo() {
            Reset();
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
            Chartboost.showRewardedVideo(CBLocation.Default);
        }

        public event EventHandler<AdClosedEventArgs> CloseInterstitial;
        public event EventHandler<AdClosedEventArgs> CloseRewardedVideo;

        private void Reset() {
            wasClick = false;
        }

        private void Chartboost_DidClickInterstitial(CBLocation obj) {
            Logger.Log("Chartboost: DidClickInterstitial", "AD_PLUGINS");
            wasClick = true;
        }

        private void Chartboost_DidClickRewardedVideo(CBLocation obj) {
            Logger.Log("Chartboost: DidClickRewardedVideo", "AD_PLUGINS");
            wasClick = true;
        }

        /// <summary>
        /// Re-allows quitting, reports the click flag gathered since the show, then requests a new
        /// interstitial so one is cached for the next show.
        /// </summary>
        private void Chartboost_DidCloseInterstitial(CBLocation obj) {
            Logger.Log("Chartboost: DidCloseInterstitial", "AD_PLUGINS");

            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = true;
            OnCloseInterstitial(new AdClosedEventArgs { WasClick = wasClick });
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        /// <summary>
        /// Same sequence as the interstitial close, for rewarded video.
        /// </summary>
        private void Chartboost_DidCloseRewardedVideo(CBLocation obj) {
            Logger.Log("Chartboost: DidCloseRewardedVideo", "AD_PLUGINS");

            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = true;
            OnCloseRewardedVideo(new AdClosedEventArgs { WasClick = wasClick });
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }

        private void ChartboostOnDidCacheInterstitial(CBLocation cbLocation) {
            Logger.Log("Chartboost: DidCacheInterstitial", "AD_PLUGINS");
        }

        private void ChartboostOnDidCacheRewardedVideo(CBLocation cbLocation) {
            Logger.Log("Chartboost: DidCacheRewardedVideo", "AD_PLUGINS");
        }

        /// <summary>
        /// The error is only logged; recovery is left to the reload coroutine.
        /// </summary>
        private void ChartboostOnDidFailToLoadInterstitial(CBLocation cbLocation, CBImpressionError cbImpressionError) {
            Logger.LogFormat("Chartboost: DidFailToLoadInterstitial {0}", "AD_PLUGINS", cbImpressionError);
            listener.StartCoroutine(ReloadInterstitial());
        }

        private void ChartboostOnDidFailToLoadRewardedVideo(CBLocation cbLocation, CBImpressionError cbImpressionError) {
            Logger.LogFormat("Chartboost: DidFailToLoadRewardedVideo {0}", "AD_PLUGINS", cbImpressionError);
            listener.StartCoroutine(ReloadRewardedVideo());
        }

        /// <summary>
        /// DontDestroyOnLoad keeps the component, and any coroutines running on it, alive across
        /// scene loads.
        /// </summary>
        private void CreateListener(string name) {
            var listenObj = new GameObject { name = name };
            GameObject.DontDestroyOnLoad(listenObj);
            listener = listenObj.AddComponent<Chartboost>();
        }

        /// <summary>
        /// Picks the Amazon or Google app id by the configured Android platform; any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetAppId() {
            switch (Configuration.Instance.androidPlatform) {
                case AndroidPlatform.Amazon:
                    return CBSettings.getAmazonAppId();
                case AndroidPlatform.Google:
                    return CBSettings.getAndroidAppId();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private string GetAppSecret() {
            switch (Configuration.Instance.androidPlatform) {
                case AndroidPlatform.Amazon:
                    return CBSettings.getAmazonAppSecret();
                case AndroidPlatform.Google:
                    return CBSettings.getAndroidAppSecret();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between check
        /// and call cannot leave a null to invoke.
        /// </summary>
        private void OnCloseInterstitial(AdClosedEventArgs e) {
            var handler = CloseInterstitial;
            if (handler != null) handler(this, e);
        }

        private void OnCloseRewardedVideo(AdClosedEventArgs e) {
            var handler = CloseRewardedVideo;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Offline: polls every frame until reachable, then caches at once. Online: waits 180
        /// seconds, then caches. If that retry fails again, the failure handler starts another run.
        /// </summary>
        private IEnumerator ReloadInterstitial() {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                while (Application.internetReachability == NetworkReachability.NotReachable) {
                    yield return null;
                }
                Chartboost.cacheInterstitial(CBLocation.Default);
            } else {
                yield return new WaitForSeconds(180);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }

        /// <summary>
        /// Same retry rules as ReloadInterstitial, for rewarded video.
        /// </summary>
        private IEnumerator ReloadRewardedVideo() {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                while (Application.internetReachability == NetworkReachability.NotReachable) {
                    yield return null;
                }
                Chartboost.cacheRewardedVideo(CBLocation.Default);
            } else {
                yield return new WaitForSeconds(180);
                Chartboost.cacheRewardedVideo(CBLocation.Default);
            }
        }
    }
}
