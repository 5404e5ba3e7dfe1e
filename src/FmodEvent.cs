/// <summary>
/// Holds FMOD event path strings, here the main menu background music.
/// </summary>
public class FmodEvent
{
    // BGM
    public const string Bgm_MainMenu = "event:/BGM/Bgm_MainMenu";
}
