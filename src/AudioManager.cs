/// <summary>
/// The game's music and sound switches, both on at the start.
/// </summary>
public class AudioManager
{
    public AudioManager()
    {
        this.Music = true;
        this.Sound = true;
    }

    public bool Music { get; set; }
    public bool Sound { get; set; }
}
