using Offers;
using Xunit;

public class VungleTests : GameTest {
    private readonly PausableVungleManager manager = new PausableVungleManager();

    [Fact]
    public void InitializeMakesAnAdAvailableWithTheLogOn() {
        Assert.True(manager.IsSupported);
        manager.Initialize();

        Assert.True(manager.CanShowInterstitial());
        Assert.True(manager.CanShowRewardedVideo());
        // This line appears only with the stub's log enabled, so Initialize must have turned it
        // on.
        Assert.Contains("Vungle: isAdvertAvailable True", output.ToString());

        Configuration.Instance.vungleId = "";
        Assert.False(manager.IsSupported);
    }

    [Fact]
    public void InterstitialMutesAndHoldsQuittingOffUntilItEnds() {
        AdClosedEventArgs closed = null;
        manager.CloseInterstitial += (sender, e) => closed = e;
        manager.Initialize();

        manager.ShowInterstitial();
        // A non-incentivized play marks this as the interstitial path.
        Assert.Contains("Vungle: playAd incentivized False", output.ToString());
        Assert.False(audio.Music);
        Assert.False(audio.Sound);
        Assert.False(app.CanQuitOnPause);
        Vungle.closeAd(true);

        Assert.True(closed.WasClick);
        Assert.True(audio.Music);
        Assert.True(audio.Sound);
        Assert.True(app.CanQuitOnPause);
    }

    [Fact]
    public void TheEndOfARewardedVideoGoesToItsOwnCloseEvent() {
        AdClosedEventArgs interstitial = null;
        AdClosedEventArgs rewardedVideo = null;
        manager.CloseInterstitial += (sender, e) => interstitial = e;
        manager.CloseRewardedVideo += (sender, e) => rewardedVideo = e;
        manager.Initialize();

        manager.ShowRewardedVideo();
        Assert.Contains("Vungle: playAd incentivized True", output.ToString());
        Assert.False(app.CanQuitOnPause);
        Vungle.closeAd(false);

        // The rewarded video's end is reported only on CloseRewardedVideo.
        Assert.Null(interstitial);
        Assert.False(rewardedVideo.WasClick);
        Assert.True(audio.Music);
        Assert.True(app.CanQuitOnPause);
    }

    [Fact]
    public void MusicAndSoundComeBackAsTheyWereAlsoWhenOff() {
        // Music is off before the ad; after it closes Music stays off while Sound comes back, so
        // the old values are restored rather than both being set on.
        audio.Music = false;
        manager.Initialize();

        manager.ShowInterstitial();
        Vungle.closeAd(false);

        Assert.False(audio.Music);
        Assert.True(audio.Sound);
    }

    [Fact]
    public void PausingTheAppPausesVungleAndResumingResumesIt() {
        manager.Initialize();

        manager.Pause(true);
        Assert.Contains("Vungle: paused True", output.ToString());
        manager.Pause(false);
        Assert.Contains("Vungle: paused False", output.ToString());
    }

    /// <summary>
    /// Lets the test call OnApplicationPause directly, standing in for the engine's pause and
    /// resume.
    /// </summary>
    private class PausableVungleManager : VungleManager {
        public void Pause(bool pauseStatus) {
            OnApplicationPause(pauseStatus);
        }
    }
}
