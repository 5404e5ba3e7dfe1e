namespace DataBase
{
    /// <summary>
    /// Enemy kind column of the Enemy table (DataConfig_Enemy), read as an int32. The table names
    /// no kinds, so only the default is named; other values pass through unnamed.
    /// </summary>
    public enum EnemyType
    {
        None = 0,
    }
}
