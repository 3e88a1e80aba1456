using System;

namespace Offers {
    /// <summary>
    /// One ad network as the game sees it: whether it can run, its set-up, and the two kinds of ad
    /// with their close events.
    /// </summary>
    public interface IAdProvider {
        bool IsSupported { get; }
        bool CanShowInterstitial();
        bool CanShowRewardedVideo();
        void Initialize();
        void ShowInterstitial();
        void ShowRewardedVideo();
        event EventHandler<AdClosedEventArgs> CloseInterstitial;
        event EventHandler<AdClosedEventArgs> CloseRewardedVideo;
    }
}
