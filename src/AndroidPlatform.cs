/// <summary>
/// The Android store the game is built for.
/// </summary>
public enum AndroidPlatform
{
    Google,
    Amazon
}
