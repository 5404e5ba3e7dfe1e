/// <summary>
/// Ids of the UI forms shown by name in the code (the ids of DataConfig_UIPath).
/// </summary>
public static class UIFormID
{
    public const int MainMenuViewPage = 1002;
    public const int PlayingViewPage = 1003;
}
