namespace ixdador
{
    /// <summary>
    /// One native ad handed out by AdsApi.fetchNativeAdData.
    /// </summary>
    public interface NativeAdData
    {
    }
}
