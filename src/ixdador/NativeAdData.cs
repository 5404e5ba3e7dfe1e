namespace ixdador
{
    /// <summary>
    /// One native ad handed out by AdsApi.fetchNativeAdData; call destroy when done with it.
    /// </summary>
    public interface NativeAdData
    {
        string getTitle();
        string getDesc();
        string getIconUrl();
        string getImgUrl();
        string getLogoUrl();
        void onExposured();
        void onClicked();
        void destroy();
    }
}
