/// <summary>
/// 羊的类型: a free sheep wanders alone, a flock sheep follows a head sheep, a head sheep leads a
/// flock (the player's dog or an AI leader).
/// </summary>
public enum SheepType
{
    FreeSheep,
    FlockSheep,
    HeadSheep,
}
