/*
 * Declares native game-service calls from the library named by Utils.IXDADOR_LIB. Most features
 * come as a bool check plus an open or jump call, with outcomes returned through delegates the
 * caller supplies. Text results are copied into a StringBuilder the caller supplies with its size,
 * and safe-area insets come back through four ref ints. Promoted-app entries are addressed by the
 * int id that fetchPromotAppData returns. Listener delegates given to the set...Listener calls
 * must stay referenced on the managed side, or they can be collected while native code still holds
 * them.
 */
namespace ixdador
{
    using System.Runtime.InteropServices;
    using System.Text;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    // *** QSDK主要提供游戏功能相关的接口
    // *** 主要有： 更多游戏， 退出游戏， 应用内评论， 外跳商店， 微活分享， 九宫格应用推广， 以图推图应用推广
    internal class GameApi_native {
        // 避免刘海屏遮挡游戏画面
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getSafeInsets(ref int left, ref int top, ref int right, ref int bottom);

        // 去除启动闪屏
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_removeSplashScreen
            (OnRemoveSplashScreenFinishListener onRemoveSplashScreenFinishListener);

        // 设置游戏进入前后台回调
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_setOnBecameForegroundListener
            (OnBecameForegroundListener onBecameForegroundListener);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_setOnBecameBackgroundListener
            (OnBecameBackgroundListener onBecameBackgroundListener);

        // 监听游戏活动回调
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_setOnAwakenListener
            (OnAwakenListener onAwakenListener);

        // 签名校验
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_checkSignature();

        // 检测是否安装了某些App
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_checkAppInstalled(string packageName);

        // 打印调试信息
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_showToast(string text);

        // ***更多游戏相关接口
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_isMoreGame();
        /// <summary>
        /// Paired with isMoreGame just above, in the same way that isExitGame, isComment and
        /// isWhShare pair with their open calls below.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_openMoreGame();

        // ***退出游戏相关接口
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_isExitGame();
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_openExitGame(OpenExitGameCallback isConfirmExit);

        // ***应用内评论相关接口
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_isComment();
        /// <summary>
        /// openComment and the jumpMarket calls share OnJumpReturnCallback for when the jump
        /// returns.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_openComment(OnJumpReturnCallback onJumpReturnCallback);

        // ***外跳商店相关接口
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_checkJumpMarket();
        /// <summary>
        /// checkJumpMarket2, jumpMarket2 and jumpMarket3 take an int jumpType, and jumpMarket3 also
        /// takes a package name; checkJumpMarket and jumpMarket take neither.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_checkJumpMarket2(int jumpType);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_jumpMarket(OnJumpReturnCallback onJumpReturnCallback);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_jumpMarket2(OnJumpReturnCallback onJumpReturnCallback, int jumpType);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_jumpMarket3(OnJumpReturnCallback onJumpReturnCallback,
            int jumpType, string packageName);

        // ***微活分享相关接口
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_isWhShare();
        /// <summary>
        /// The share icon is available two ways: as a URL here and as a local path from
        /// getWhShareIconPath, each written into a StringBuilder with a capacity of at least
        /// bufferSize.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getWhShareIconUrl(StringBuilder url,
            int bufferSize);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getWhShareIconPath(StringBuilder path,
            int bufferSize);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_openWhShare();

        // ***脏字检测
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_isBadWord(string text);

        // ***获取UserId
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getUserId(StringBuilder userId, int size);

        // ***微活推荐相关接口
        // 拉取应用推荐图片
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern int ixdador_GameApi_fetchPromotAppData(string position);
        // 获取自身所在的位置
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getPromotAppPosition(int id, StringBuilder url, int size);
        // 获取应用推荐图片Url
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getPromotAppIconUrl(int id, StringBuilder url, int size);
        // 获取应用推荐图片本地路径
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GameApi_getPromotAppIconPath(int id, StringBuilder path, int size);
        // 打开应用推荐
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GameApi_openPromotApp(int id);

    }
}
