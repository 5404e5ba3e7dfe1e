namespace ixdador
{
    // Ads: the result of an open request and the close of the ad, as AdsApi hands them on.
    public delegate void OpenAdResultCallback(bool isSuccess);
    public delegate void OnAdCloseCallback(bool isReward);
    public delegate void AdReadyChangedCallback(bool isReady);

    // GameApi: native code calls these directly, so they are marshalled as function pointers.
    public delegate void OnRemoveSplashScreenFinishListener();
    public delegate void OnBecameForegroundListener();
    public delegate void OnBecameBackgroundListener();
    public delegate void OnAwakenListener();
    public delegate void OpenExitGameCallback(bool isConfirmExit);
    public delegate void OnJumpReturnCallback();
}
