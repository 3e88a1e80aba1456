// Stand-in for the Vungle SDK, which can't be had here: only what VungleManager calls, plus the
// player closing the open ad. With its log on, it prints what it does.
using System;
using UnityEngine;

public class AdFinishedEventArgs {
    public bool WasCallToActionClicked { get; set; }
}

public static class Vungle {
    private static string appId;
    private static bool logEnabled;
    private static bool paused;
    private static bool adOpen;

    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    /// <summary>
    /// The game runs on Android, so the Android id is the one in use.
    /// </summary>
    public static void init(string androidAppId, string iosAppId, string windowsAppId) {
        appId = androidAppId;
        Log("init " + androidAppId);
    }

    public static void setLogEnable(bool enable) {
        logEnabled = enable;
    }

    public static bool isAdvertAvailable() {
        var available = !String.IsNullOrEmpty(appId) && Application.internetReachability != NetworkReachability.NotReachable;
        Log("isAdvertAvailable " + available);
        return available;
    }

    public static void playAd(bool incentivized, string user, int orientation) {
        adOpen = true;
        Log("playAd incentivized " + incentivized);
    }

    /// <summary>
    /// Stand-in only: the player closes the open ad, having clicked its call to action or not.
    /// </summary>
    public static void closeAd(bool clickedCallToAction) {
        if (!adOpen) return;
        adOpen = false;
        Log("ad finished, call to action clicked " + clickedCallToAction);
        var handler = onAdFinishedEvent;
        if (handler != null) handler(new AdFinishedEventArgs { WasCallToActionClicked = clickedCallToAction });
    }

    public static void onPause() {
        paused = true;
        Log("paused " + paused);
    }

    public static void onResume() {
        paused = false;
        Log("paused " + paused);
    }

    internal static void Restart() {
        appId = null;
        logEnabled = false;
        paused = false;
        adOpen = false;
        onAdFinishedEvent = null;
    }

    private static void Log(string message) {
        if (logEnabled) Debug.Log("Vungle: " + message);
    }
}
