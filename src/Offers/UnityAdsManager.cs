/*
 * Adapts Unity Ads to IAdProvider, using one zone for interstitials and another for rewarded
 * video. Initialize starts the SDK with the configured id and builds one ShowOptions per zone
 * whose result callback reports the close. On a platform without ad support it does nothing,
 * leaving both options null. The show methods block quitting on pause; the result callbacks
 * re-allow it and raise the matching close event, treating a finished ad as WasClick true and a
 * failed or skipped one as false.
 */
using System;
using UnityEngine.Advertisements;

namespace Offers {
    public class UnityAdsManager : IAdProvider {
        /// <summary>
        /// Zone names passed to both IsReady and Show; they select which ad is checked or played.
        /// </summary>
        private const string INTERSTITIAL_VIDEO_ZONE = "defaultZone";
        private const string REWARDED_VIDEO_ZONE = "rewardedVideoZone";
        /// <summary>
        /// Null until Initialize runs on a supported platform; handed to Show so the matching
        /// result callback fires.
        /// </summary>
        private ShowOptions interstitialOption;
        private ShowOptions rewardedOption;

        /// <summary>
        /// Requires both platform support and a non-empty configured id.
        /// </summary>
        public bool IsSupported {
            get { return Advertisement.isSupported && !String.IsNullOrEmpty(Configuration.Instance.unityAdsId); }
        }

        /// <summary>
        /// Returns false on unsupported platforms without querying the zone.
        /// </summary>
        public bool CanShowInterstitial() {
            if (Advertisement.isSupported) {
                return Advertisement.IsReady(INTERSTITIAL_VIDEO_ZONE);
            }
            return false;
        }

        public bool CanShowRewardedVideo() {
            if (Advertisement.isSupported) {
                return Advertisement.IsReady(REWARDED_VIDEO_ZONE);
            }
            return false;
        }

        public void Initialize() {
            if (Advertisement.isSupported) {
                Advertisement.Initialize(Configuration.Instance.unityAdsId);
                interstitialOption = new ShowOptions { resultCallback = InterstitialResult };
                rewardedOption = new ShowOptions { resultCallback = RewardedResult };
            }
        }

        /// <summary>
        /// Quitting on pause stays blocked until InterstitialResult runs.
        /// </summary>
        public void ShowInterstitial() {
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
            Advertisement.Show(INTERSTITIAL_VIDEO_ZONE, interstitialOption);
        }

        public void ShowRewardedVideo() {
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
            Advertisement.Show(REWARDED_VIDEO_ZONE, rewardedOption);
        }

        public event EventHandler<AdClosedEventArgs> CloseInterstitial;
        public event EventHandler<AdClosedEventArgs> CloseRewardedVideo;

        /// <summary>
        /// The delegate is copied to a local before the null check so an unsubscribe in between
        /// cannot null it.
        /// </summary>
        protected virtual void OnCloseInterstitial(AdClosedEventArgs e) {
            var handler = CloseInterstitial;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCloseRewardedVideo(AdClosedEventArgs e) {
            var handler = CloseRewardedVideo;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Finished maps to true; Failed and Skipped map to false. An unknown value throws before
        /// quitting is re-allowed or the event raised. Example: the user skips midway, so
        /// CloseInterstitial gets WasClick false.
        /// </summary>
        private void InterstitialResult(ShowResult result) {
            bool clicked;
            switch (result) {
                case ShowResult.Failed:
                    clicked = false;
                    break;
                case ShowResult.Skipped:
                    clicked = false;
                    break;
                case ShowResult.Finished:
                    clicked = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("result", result, null);
            }

            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = true;
            OnCloseInterstitial(new AdClosedEventArgs {WasClick = clicked});
        }

        /// <summary>
        /// Same mapping as InterstitialResult, but raises CloseRewardedVideo; a fully watched video
        /// arrives as WasClick true.
        /// </summary>
        private void RewardedResult(ShowResult result) {
            bool clicked;
            switch (result) {
                case ShowResult.Failed:
                    clicked = false;
                    break;
                case ShowResult.Skipped:
                    clicked = false;
                    break;
                case ShowResult.Finished:
                    clicked = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("result", result, null);
            }

            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = true;
            OnCloseRewardedVideo(new AdClosedEventArgs {WasClick = clicked});
        }
    }
}
