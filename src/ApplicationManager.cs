/// <summary>
/// Whether the game may quit when it is paused; an ad that is up holds this off.
/// </summary>
public class ApplicationManager
{
    public ApplicationManager()
    {
        this.CanQuitOnPause = true;
    }

    public bool CanQuitOnPause { get; set; }
}
