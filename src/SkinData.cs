/// <summary>
/// Holds the current skin id, which the main menu sends when it selects the player role.
/// </summary>
public class SkinData
{
    public int CurSkinId = 2005;
}
