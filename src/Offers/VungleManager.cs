/*
 * Adapts the Vungle SDK to IAdProvider, passing the configured id for each argument of
 * Vungle.init. Vungle raises a single finish event for both ad kinds, so each show records
 * lastAdType, and the finish handler routes the result to the interstitial or rewarded close event
 * by it. Before showing, music and sound settings are saved and switched off; the close paths
 * restore them before notifying subscribers, and quitting on pause is re-allowed last. Both
 * CanShow methods use the same availability check.
 */
using System;

namespace Offers {
    public class VungleManager : IAdProvider {
        /// <summary>
        /// Defaults to Interstitial (0) until a show sets it; read only by the finish handler.
        /// </summary>
        private AdTypes lastAdType;
        /// <summary>
        /// Audio settings saved at each show and written back on close; a second show before a
        /// close overwrites them.
        /// </summary>
        private bool wasMusic;
        private bool wasSound;

        public bool IsSupported {
            get { return !String.IsNullOrEmpty(Configuration.Instance.vungleId); }
        }

        public bool CanShowInterstitial() {
            return Vungle.isAdvertAvailable();
        }

        public bool CanShowRewardedVideo() {
            return Vungle.isAdvertAvailable();
        }

        public void Initialize() {
            var id = Configuration.Instance.vungleId;
            // The same id is given for all three arguments.
            Vungle.init(id, id, id);
            Vungle.onAdFinishedEvent += Vungle_OnAdFinishedEvent;
            Vungle.setLogEnable(true);
        }

        public void ShowInterstitial() {
            DisableAudioBeforeShowing();
            // The first argument, false here and true in ShowRewardedVideo, is the only difference
            // between the two play calls.
            Vungle.playAd(false, String.Empty, 6);
            lastAdType = AdTypes.Interstitial;
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
        }

        public void ShowRewardedVideo() {
            DisableAudioBeforeShowing();
            Vungle.playAd(true, String.Empty, 6);
            lastAdType = AdTypes.RewardedVideo;
            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = false;
        }

        /// <summary>
        /// Forwards the pause state: true pauses the SDK, false resumes it.
        /// </summary>
        protected void OnApplicationPause(bool pauseStatus) {
            if (pauseStatus) {
                Vungle.onPause();
            } else {
                Vungle.onResume();
            }
        }

        /// <summary>
        /// Example: after ShowRewardedVideo, a finish with the call to action clicked raises
        /// CloseRewardedVideo with WasClick true. An unknown lastAdType throws before quitting is
        /// re-allowed.
        /// </summary>
        private void Vungle_OnAdFinishedEvent(AdFinishedEventArgs e) {
            var args = new AdClosedEventArgs { WasClick = e.WasCallToActionClicked };

            switch (lastAdType) {
                case AdTypes.Interstitial:
                    OnCloseInterstitial(args);
                    break;
                case AdTypes.RewardedVideo:
                    OnCloseRewardedVideo(args);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause = true;
        }

        /// <summary>
        /// Audio is restored before subscribers run, so they see the user's settings again.
        /// </summary>
        protected void OnCloseInterstitial(AdClosedEventArgs e) {
            EnableAudioAfterShowing();
            var handler = CloseInterstitial;
            if (handler != null) handler(this, e);
        }

        protected void OnCloseRewardedVideo(AdClosedEventArgs e) {
            EnableAudioAfterShowing();
            var handler = CloseRewardedVideo;
            if (handler != null) handler(this, e);
        }

        private void DisableAudioBeforeShowing() {
            // Save and set for showing
            var manager = BaseGenericSingleton<AudioManager>.Instance;
            wasMusic = manager.Music;
            wasSound = manager.Sound;
            manager.Music = false;
            manager.Sound = false;
        }

        private void EnableAudioAfterShowing() {
            var manager = BaseGenericSingleton<AudioManager>.Instance;
            manager.Music = wasMusic;
            manager.Sound = wasSound;
        }

        public event EventHandler<AdClosedEventArgs> CloseInterstitial;
        public event EventHandler<AdClosedEventArgs> CloseRewardedVideo;

        /// <summary>
        /// Explicit values make Interstitial the field's default.
        /// </summary>
        private enum AdTypes {
            Interstitial = 0,
            RewardedVideo = 1
        }
    }
}
