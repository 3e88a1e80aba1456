using System;
using ChartboostSDK;
using Offers;
using UnityEngine;
using Xunit;

public class ChartboostTests : GameTest {
    private readonly ChartboostManager manager = new ChartboostManager();

    [Fact]
    public void InitializeCachesARewardedVideoThenAnInterstitial() {
        Assert.True(manager.IsSupported);
        manager.Initialize();

        Assert.True(manager.CanShowInterstitial());
        Assert.True(manager.CanShowRewardedVideo());
        var log = output.ToString();
        // The stub raises cache callbacks synchronously, so this order shows Initialize asks for
        // the rewarded video before the interstitial.
        Assert.Contains("[AD_PLUGINS] Chartboost: DidCacheRewardedVideo" + Environment.NewLine
            + "[AD_PLUGINS] Chartboost: DidCacheInterstitial", log);
        Assert.Contains("[AD_PLUGINS] Chartboost: hasInterstitial True", log);
        Assert.Contains("[AD_PLUGINS] Chartboost: hasRewardedVideo True", log);
    }

    [Fact]
    public void IsSupportedNeedsTheConfiguredPlatformsIdAndSecret() {
        // GameTest filled in both Android values; clearing either one makes IsSupported false.
        CBSettings.androidAppSecret = "";
        Assert.False(manager.IsSupported);
        CBSettings.androidAppSecret = "app-secret";
        CBSettings.androidAppId = null;
        Assert.False(manager.IsSupported);

        CBSettings.androidAppId = "app-id";
        // On Amazon the Amazon id and secret are read instead, and GameTest left them null.
        Configuration.Instance.androidPlatform = AndroidPlatform.Amazon;
        Assert.False(manager.IsSupported);
        CBSettings.amazonAppId = "amazon-id";
        CBSettings.amazonAppSecret = "amazon-secret";
        Assert.True(manager.IsSupported);
    }

    [Fact]
    public void InterstitialHoldsQuittingOffAndReportsTheClickOnClose() {
        AdClosedEventArgs closed = null;
        manager.CloseInterstitial += (sender, e) => closed = e;
        manager.Initialize();

        manager.ShowInterstitial();
        Assert.False(app.CanQuitOnPause);
        Chartboost.closeAd(true);

        Assert.True(app.CanQuitOnPause);
        Assert.True(closed.WasClick);
        // The stub cleared the cached flag when the ad opened, so True here means the manager
        // loaded a new interstitial on close.
        Assert.True(manager.CanShowInterstitial());
    }

    [Fact]
    public void RewardedVideoHoldsQuittingOffAndReportsTheClickOnClose() {
        AdClosedEventArgs closed = null;
        manager.CloseRewardedVideo += (sender, e) => closed = e;
        manager.Initialize();

        manager.ShowRewardedVideo();
        Assert.False(app.CanQuitOnPause);
        Chartboost.closeAd(true);

        Assert.True(app.CanQuitOnPause);
        Assert.True(closed.WasClick);
        Assert.True(manager.CanShowRewardedVideo());
    }

    [Fact]
    public void AClickIsNotReportedWithTheNextAd() {
        AdClosedEventArgs closed = null;
        manager.CloseInterstitial += (sender, e) => closed = e;
        manager.Initialize();
        manager.ShowInterstitial();
        Chartboost.closeAd(true);

        manager.ShowInterstitial();
        // The same args variable keeps only the last close, so False shows the first ad's click
        // was not carried over.
        Chartboost.closeAd(false);

        Assert.False(closed.WasClick);
    }

    [Fact]
    public void WithNoNetworkAFailedLoadIsAskedForAgainOnceTheNetworkIsBack() {
        Application.internetReachability = NetworkReachability.NotReachable;
        manager.Initialize();
        // Two seconds pass with the network still off, and neither ad gets cached.
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        Assert.False(manager.CanShowInterstitial());
        Assert.False(manager.CanShowRewardedVideo());

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // A 0.02-second frame is enough once the network is back, so this retry does not wait for
        // the long delay.
        Engine.RunFrame(0.02f);

        Assert.True(manager.CanShowInterstitial());
        Assert.True(manager.CanShowRewardedVideo());
    }

    [Fact]
    public void WithANetworkAFailedLoadIsAskedForAgainAfter180Seconds() {
        // Only Initialize's loads fail, with NoAdFound; clearing the flag lets the retry succeed.
        Chartboost.adServerEmpty = true;
        manager.Initialize();
        Chartboost.adServerEmpty = false;

        // At 179 seconds no retry has happened yet; one more second reaches 180.
        Engine.RunFrame(179);
        Assert.False(manager.CanShowInterstitial());
        Assert.False(manager.CanShowRewardedVideo());
        Engine.RunFrame(1);

        Assert.True(manager.CanShowInterstitial());
        Assert.True(manager.CanShowRewardedVideo());
    }
}
