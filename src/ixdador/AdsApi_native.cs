/*
 * Declares the native ad entry points, all loaded from the library named by Utils.IXDADOR_LIB. Ad
 * positions are identified by name strings. Results come back as return values, through managed
 * delegates handed to native code, or written into a StringBuilder that the caller supplies along
 * with its size. Delegates passed here must stay referenced on the managed side for as long as
 * native code may call them, or the garbage collector can reclaim them.
 */
namespace ixdador
{
    using System.Runtime.InteropServices;
    using System.Text;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    // *** QSDK支持插屏广告、视频广告、Banner广告、原生横幅广告、定制Banner广告
    internal class AdsApi_native
    {
        //添加广告ReadyChanged回调
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_addAdReadyChangedCallback(string adPositionName, CAdReadyChangedCallback adReadyChangedCallback);
        //移除广告ReadyChanged回调
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_removeAdReadyChangedCallback(string adPositionName);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_AdsApi_isAdReady(string adPositionName);
        //是否有免费的视频广告可点
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_AdsApi_isAdReady2(string adPositionName, string type);

        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_switchOnAd();
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_switchOffAd();
        [DllImport(Utils
            .IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_openAd(string adPositionName);
        /// <summary>
        /// Unlike openAd, this takes result and close callbacks plus an int key, and both callback
        /// types also carry an int key parameter.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_openAd_with_key(string adPositionName, COpenAdResultCallback openResultCallback, COnAdCloseCallback onAdCloseCallback, int key);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_closeAd(string adPositionName);

        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_closeAllBannerAd();

        // NativeAdData
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_loadNativeAdData(string adPositionName, int count);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern int ixdador_AdsApi_getLoadedNativeAdDataCount(string adPositionName);
        /// <summary>
        /// Native ad data items are addressed by the int id this call returns; the value, exposure,
        /// click and destroy calls all take that id.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern int ixdador_AdsApi_fetchNativeAdData(string adPositionName);
        /// <summary>
        /// The StringBuilder must have a capacity of at least paramBufferSize, since the native
        /// side writes up to that size into it.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_getNativeAdDataValue(int nativeAdDataId, string key,
            StringBuilder paramBuffer, int paramBufferSize);

        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_nativeAdDataOnExposured(int nativeAdDataId, string from);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_nativeAdDataOnClicked(int nativeAdDataId, string from);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_destroyNativeAdData(int nativeAdDataId);

        // AdPostionParam
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AdsApi_getAdPositionParam(string adPositionName,
            string valueName, StringBuilder param, int paramSize);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern int ixdador_AdsApi_getVideoLimitOpenNum();

        internal delegate void COpenAdResultCallback(bool isSuccess, int key);
        internal delegate void COnAdCloseCallback(bool isReward, int key);
        internal delegate void CAdReadyChangedCallback(string adPositionName, bool isReady);
    }

}
