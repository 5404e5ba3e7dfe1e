/// <summary>
/// Holds background and sound effect volumes, both defaulting to 1.
/// </summary>
public class MusicData
{
    public int BG_Volume = 1;
    public int Sfx_Volume = 1;
}
