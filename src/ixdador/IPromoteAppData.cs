namespace ixdador
{
    /// <summary>
    /// One app promotion handed out by GameApi.fetchPromotAppData.
    /// </summary>
    public interface IPromoteAppData
    {
        string getPosition();
        string getIconUrl();
        string getIconPath();
        bool open();
    }
}
