/// <summary>
/// The game's ad settings, filled in by the game's set-up.
/// </summary>
public class Configuration : BaseGenericSingleton<Configuration>
{
    public AndroidPlatform androidPlatform;
    public string vungleId;
    public string unityAdsId;
}
