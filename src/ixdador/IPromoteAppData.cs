namespace ixdador
{
    /// <summary>
    /// One app promotion handed out by GameApi.fetchPromotAppData.
    /// </summary>
    public interface IPromoteAppData
    {
    }
}
