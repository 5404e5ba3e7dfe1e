/// <summary>
/// Holds the player's user name, defaulting to Player.
/// </summary>
public class PlayerData
{
    public string userName = "Player";
}
