/*
 * Sets up the game's ad settings for Google Android with example ids, then drives Chartboost,
 * Unity Ads and Vungle through the same Play sequence. Each provider reports support and
 * readiness, shows an interstitial that the player closes with a click, then shows a rewarded
 * video closed without one. PrintState prints the shared ApplicationManager and AudioManager
 * singletons while the interstitial is up and after it closes. A last pass on Chartboost shows a
 * load failing with the network off and being retried once the network is back.
 */
using System;
using ChartboostSDK;
using Offers;
using UnityEngine;
using UnityEngine.Advertisements;

// The project's start: plays the engine's and the game's part, and drives the three ad providers
// of src/ on the stand-ins of stubs/.
public static class Program {
    /// <summary>
    /// One frame at 60 frames a second, about 0.0167 seconds; three of them advance the engine
    /// clock by 0.05 seconds.
    /// </summary>
    private const float FRAME = 1f / 60;

    public static void Main() {
        // The settings go in before any provider is made, since IsSupported and Initialize read
        // the platform, the ids and the Chartboost id and secret.
        var config = Configuration.Instance;
        config.androidPlatform = AndroidPlatform.Google;
        config.vungleId = "example-vungle-id";
        config.unityAdsId = "example-unity-ads-id";
        CBSettings.androidAppId = "example-app-id";
        CBSettings.androidAppSecret = "example-app-secret";

        // Kept in a variable because the retry demo below uses the same Chartboost manager again.
        var chartboost = new ChartboostManager();
        // The first action closes the open ad with a click and the second without one; for Unity
        // Ads a Finished ad counts as a click and a Skipped one does not.
        Play("Chartboost", chartboost, () => Chartboost.closeAd(true), () => Chartboost.closeAd(false));
        Play("Unity Ads", new UnityAdsManager(), () => Advertisement.EndAd(ShowResult.Finished), () => Advertisement.EndAd(ShowResult.Skipped));
        Play("Vungle", new VungleManager(), () => Vungle.closeAd(true), () => Vungle.closeAd(false));

        Console.WriteLine("Chartboost retry: network off");
        // With the network off, the stub's loads fail with InternetUnavailable.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Showing uses up the cached interstitial, so closing it makes the manager load a new one,
        // and that load fails while the network is off.
        chartboost.ShowInterstitial();
        Chartboost.closeAd(false);
        // Three frames pass with the network still off, so no retry succeeds and the first print
        // shows False.
        for (var i = 0; i < 3; i++) {
            Engine.RunFrame(FRAME);
        }
        Console.WriteLine("Chartboost interstitial cached: " + chartboost.CanShowInterstitial());
        Console.WriteLine("Chartboost retry: network on");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // One frame with the network back is enough for the retry to cache an interstitial, so the
        // second print shows True.
        Engine.RunFrame(FRAME);
        Console.WriteLine("Chartboost interstitial cached: " + chartboost.CanShowInterstitial());
    }

    private static void Play(string name, IAdProvider provider, Action takeUp, Action leave) {
        Console.WriteLine(name + " IsSupported: " + provider.IsSupported);
        provider.Initialize();
        Console.WriteLine(name + " CanShowInterstitial: " + provider.CanShowInterstitial());
        Console.WriteLine(name + " CanShowRewardedVideo: " + provider.CanShowRewardedVideo());
        // The handlers are added after Initialize, so they only report the closes caused by the
        // shows below.
        provider.CloseInterstitial += (sender, e) => Console.WriteLine(name + " closed interstitial, WasClick: " + e.WasClick);
        provider.CloseRewardedVideo += (sender, e) => Console.WriteLine(name + " closed rewarded video, WasClick: " + e.WasClick);

        provider.ShowInterstitial();
        PrintState(name + " interstitial up");
        // Closing the interstitial between the two prints shows CanQuitOnPause held off while the
        // ad is up and given back once it closes.
        takeUp();
        PrintState(name + " interstitial closed");
        provider.ShowRewardedVideo();
        leave();
    }

    private static void PrintState(string when) {
        // Reads the same singletons the managers change, so the printed values are the ones the
        // providers set.
        var audio = BaseGenericSingleton<AudioManager>.Instance;
        Console.WriteLine(when + ": CanQuitOnPause " + BaseGenericSingleton<ApplicationManager>.Instance.CanQuitOnPause
            + ", Music " + audio.Music + ", Sound " + audio.Sound);
    }
}
