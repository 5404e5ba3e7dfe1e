/*
 * Declares native analytics calls for user, payment, level and event tracking, each a void call
 * into the library named by Utils.IXDADOR_LIB. The numbered variants take different or extra
 * arguments from the base call.
 */
namespace ixdador
{
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    // *** QSDK的数据统计目前主要分成以下维度：用户、付费、关卡、事件埋点
    internal class AnalyticsApi_native {

        // ***数据统计 - 用户类埋点
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_profileSignIn(String uid);
        /// <summary>
        /// Same as profileSignIn, with a provider string sent along with the uid.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_profileSignIn2(String provider, String uid);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_profileSignOff();
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_setPlayerLevel(int level);

        // ***数据统计 - 付费类埋点
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_pay(int money, double coin, String payType);
        /// <summary>
        /// Where pay takes a coin amount, pay2 takes an item, a number and a price.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_pay2(int money, String item, int number, double price, String payType);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_buy(String item, int number, double price);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_use(String item, int number, double price);
        /// <summary>
        /// bonus and bonus2 take an int trigger along with either a coin amount or an item.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_bonus(double coin, int trigger);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_bonus2(String item, int number, double price, int trigger);

        // ***数据统计 - 关卡类埋点
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_startLevel(String level);
        /// <summary>
        /// Level scores are passed as strings, not numbers.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_finishLevel(String level, String score);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_failLevel(String level, String score);

        // ***数据统计 - 事件类埋点
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_event(String eventId);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_event2(String eventId, String label);
        /// <summary>
        /// Attributes travel as one string; event4 adds an int duration to the same pair.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_event3(String eventId, String attributes);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_AnalyticsApi_event4(String eventId, String attributes, int duration);

    }
}
