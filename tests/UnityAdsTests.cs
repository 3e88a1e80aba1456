using Offers;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class UnityAdsTests : GameTest {
    private readonly UnityAdsManager manager = new UnityAdsManager();

    [Fact]
    public void InitializeStartsUnityAdsWithTheConfiguredId() {
        Assert.True(manager.IsSupported);
        // Before Initialize the stub has no game id, so IsReady is false.
        Assert.False(manager.CanShowInterstitial());

        manager.Initialize();

        Assert.True(manager.CanShowInterstitial());
        Assert.True(manager.CanShowRewardedVideo());
    }

    [Fact]
    public void NothingIsSupportedOnAnUnsupportedPlatformOrWithoutAnId() {
        manager.Initialize();
        // Turning support off after Initialize also makes both ads unshowable.
        Advertisement.isSupported = false;
        Assert.False(manager.IsSupported);
        Assert.False(manager.CanShowInterstitial());
        Assert.False(manager.CanShowRewardedVideo());

        Advertisement.isSupported = true;
        Configuration.Instance.unityAdsId = "";
        Assert.False(manager.IsSupported);
    }

    [Fact]
    public void AnInterstitialWatchedToTheEndCountsAsAClick() {
        AdClosedEventArgs closed = null;
        manager.CloseInterstitial += (sender, e) => closed = e;
        manager.Initialize();

        manager.ShowInterstitial();
        Assert.False(app.CanQuitOnPause);
        Advertisement.EndAd(ShowResult.Finished);

        Assert.True(app.CanQuitOnPause);
        Assert.True(closed.WasClick);
    }

    [Fact]
    public void ARewardedVideoWatchedToTheEndCountsAsAClick() {
        AdClosedEventArgs closed = null;
        manager.CloseRewardedVideo += (sender, e) => closed = e;
        manager.Initialize();

        manager.ShowRewardedVideo();
        Assert.False(app.CanQuitOnPause);
        Advertisement.EndAd(ShowResult.Finished);

        Assert.True(app.CanQuitOnPause);
        Assert.True(closed.WasClick);
    }

    [Fact]
    public void ASkippedOrFailedAdIsNoClick() {
        AdClosedEventArgs interstitial = null;
        AdClosedEventArgs rewardedVideo = null;
        manager.CloseInterstitial += (sender, e) => interstitial = e;
        manager.CloseRewardedVideo += (sender, e) => rewardedVideo = e;
        manager.Initialize();

        manager.ShowInterstitial();
        Advertisement.EndAd(ShowResult.Skipped);
        manager.ShowRewardedVideo();
        Advertisement.EndAd(ShowResult.Skipped);
        Assert.False(interstitial.WasClick);
        Assert.False(rewardedVideo.WasClick);

        interstitial = null;
        rewardedVideo = null;
        // With the network off, Show reports Failed through the callback at once, so both close
        // events fire without EndAd and quitting is never held off.
        Application.internetReachability = NetworkReachability.NotReachable;
        manager.ShowInterstitial();
        manager.ShowRewardedVideo();
        Assert.False(interstitial.WasClick);
        Assert.False(rewardedVideo.WasClick);
        Assert.True(app.CanQuitOnPause);
    }
}
