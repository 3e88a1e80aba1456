using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The stand-ins and the game's singletons keep static state, as the engine and the SDKs do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh app with the game's settings filled in, and catches what it prints.
/// </summary>
public abstract class GameTest : IDisposable {
    protected readonly ApplicationManager app = BaseGenericSingleton<ApplicationManager>.Instance;
    protected readonly AudioManager audio = BaseGenericSingleton<AudioManager>.Instance;
    protected readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest() {
        Engine.Restart();
        var config = Configuration.Instance;
        config.androidPlatform = AndroidPlatform.Google;
        config.vungleId = "vungle-id";
        config.unityAdsId = "unity-ads-id";
        CBSettings.androidAppId = "app-id";
        CBSettings.androidAppSecret = "app-secret";
        CBSettings.amazonAppId = null;
        CBSettings.amazonAppSecret = null;
        app.CanQuitOnPause = true;
        audio.Music = true;
        audio.Sound = true;
        Console.SetOut(output);
    }

    public void Dispose() {
        Console.SetOut(console);
    }
}
