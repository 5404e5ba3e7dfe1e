/*
 * Exposes native SDK functions as static C# calls that mostly forward their arguments to
 * GameApi_native and return its result, reading string results from StringBuilder buffers the
 * native side fills. A call that takes a managed callback first stores it in a static field, then
 * hands native code a static trampoline. When native code calls the trampoline, it reads the field
 * and queues the callback on the app main thread through ThreadUtil.runOnAppMainThread. One-shot
 * callbacks clear their field after queuing, while the foreground, background and awaken listeners
 * stay until replaced.
 */
using AOT;
using System.Text;
using UnityEngine;

namespace ixdador
{
    /// <summary>
    /// Holds the four inset values that getSafeInsets receives from native code.
    /// </summary>
    public class Rect
    {
        int left;
        int top;
        int right;
        int bottom;
        
        public Rect(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
    
    /// <summary>
    /// Holds only the id from fetchPromotAppData, and each getter queries native code with that id,
    /// so values are read on every call rather than cached.
    /// </summary>
    internal class PromoteAppData : IPromoteAppData
    {
        private int id;

        public PromoteAppData(int id)
        {
            this.id = id;
        }

        public string getPosition()
        {
            // The buffer capacity and the length argument are both 256, so the native side is
            // given the buffer's size. Each buffer in this file pairs its capacity with the length
            // it passes.
            StringBuilder sb = new StringBuilder(256);
            GameApi_native.ixdador_GameApi_getPromotAppPosition(id, sb, 256);
            return sb.ToString();
        }

        public string getIconUrl()
        {
            StringBuilder sb = new StringBuilder(256);
            GameApi_native.ixdador_GameApi_getPromotAppIconUrl(id, sb, 256);
            return sb.ToString();
        }

        public string getIconPath()
        {
            StringBuilder sb = new StringBuilder(256);
            GameApi_native.ixdador_GameApi_getPromotAppIconPath(id, sb, 256);
            string path = sb.ToString();
            if (!string.IsNullOrEmpty(path))
            {
                path = "file:///" + path;
            }
            return path;
        }

        public bool open()
        {
            return GameApi_native.ixdador_GameApi_openPromotApp(id);
        }
    }

    public class GameApi
    {
        /// <summary>
        /// Each field holds the managed callback for one native registration, and the static
        /// trampolines below read it when native code calls back.
        /// </summary>
        static OnRemoveSplashScreenFinishListener s_onRemoveSplashScreenFinishListener = null;
        static OnBecameForegroundListener s_onBecameForegroundListener = null;
        static OnBecameBackgroundListener s_onBecameBackgroundListener = null;
        static OnAwakenListener s_onAwakenListener = null;
        static OpenExitGameCallback s_openExitGameCallback = null;
        /// <summary>
        /// Shared by openComment and every jumpMarket overload, so starting one of these while
        /// another is pending replaces the earlier callback.
        /// </summary>
        static OnJumpReturnCallback s_onJumpReturnCallback = null;
        static OnJumpReturnCallback s_onOpenCommentReturnCallback = null;

        /// <summary>
        /// Native code can call back only into static methods, and MonoPInvokeCallback marks this
        /// one so AOT builds such as IL2CPP can invoke it from native code.
        /// </summary>
        [MonoPInvokeCallback(typeof(OnRemoveSplashScreenFinishListener))]
        static void s_COnRemoveSplashScreenFinishListener()
        {
            // Copied to a local because the field is cleared below before the main-thread lambda
            // runs, and the lambda captures the local. Example: removeSplashScreen stores listener
            // L, native code calls here, L is queued and the field becomes null, then L runs on
            // the main thread.
            OnRemoveSplashScreenFinishListener callback = s_onRemoveSplashScreenFinishListener;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }

            // Cleared even when no callback was set, so a repeated native call for the same
            // request queues nothing.
            s_onRemoveSplashScreenFinishListener = null;
        }

        [MonoPInvokeCallback(typeof(OnBecameForegroundListener))]
        static void s_COnBecameForegroundListener()
        {
            // Not cleared afterwards, so the listener fires on every return to the foreground
            // until setOnBecameForegroundListener replaces it.
            OnBecameForegroundListener callback = s_onBecameForegroundListener;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }
        }

        [MonoPInvokeCallback(typeof(OnBecameBackgroundListener))]
        static void s_COnBecameBackgroundListener()
        {
            OnBecameBackgroundListener callback = s_onBecameBackgroundListener;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }
        }

        [MonoPInvokeCallback(typeof(OnAwakenListener))]
        static void s_COnAwakenListener()
        {
            OnAwakenListener callback = s_onAwakenListener;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }
        }

        [MonoPInvokeCallback(typeof(OpenExitGameCallback))]
        static void s_COpenExitGameCallback(bool isConfirmExit)
        {
            OpenExitGameCallback callback = s_openExitGameCallback;
            if (callback != null)
            {
                // The lambda captures isConfirmExit, so the value native code passed reaches the
                // callback on the main thread.
                ThreadUtil.runOnAppMainThread(() => { callback(isConfirmExit); });
            }

            s_openExitGameCallback = null;
        }

        [MonoPInvokeCallback(typeof(OnJumpReturnCallback))]
        static void s_COnJumpReturnCallback()
        {
            OnJumpReturnCallback callback = s_onJumpReturnCallback;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }

            s_onJumpReturnCallback = null;
        }

        [MonoPInvokeCallback(typeof(OnJumpReturnCallback))]
        static void s_COnOpenCommentReturnCallback()
        {
            OnJumpReturnCallback callback = s_onJumpReturnCallback;
            if (callback != null)
            {
                ThreadUtil.runOnAppMainThread(() => { callback(); });
            }

            s_onJumpReturnCallback = null;
        }

        public static Rect getSafeInsets()
        {
            // Start at zero because ref arguments must be definitely assigned, and the native call
            // fills them through the refs.
            int left = 0;
            int top = 0;
            int right = 0;
            int bottom = 0;

            GameApi_native.ixdador_GameApi_getSafeInsets(ref left, ref top, ref right, ref bottom);
            return new Rect(left, top, right, bottom);
        }
        /// <summary>
        /// Function <c>removeSplashScreen</c>
        /// 移除闪屏
        /// </summary>
        /// <param name = "onRemoveSplashScreenFinishListener">闪屏结束回调.</param>
        public static void removeSplashScreen(OnRemoveSplashScreenFinishListener onRemoveSplashScreenFinishListener)
        {
            // The field is set before the native call, so a trampoline invoked during that call
            // already finds the listener.
            s_onRemoveSplashScreenFinishListener = onRemoveSplashScreenFinishListener;
            GameApi_native.ixdador_GameApi_removeSplashScreen(s_COnRemoveSplashScreenFinishListener);
        }
        /// <summary>
        /// Function <c>setOnBecameForegroundListener</c>
        /// 设置游戏回到前台回调
        /// </summary>
        /// <param name = "onBecameForegroundListener">回到前台回调事件.</param>
        public static void setOnBecameForegroundListener(OnBecameForegroundListener onBecameForegroundListener)
        {
            s_onBecameForegroundListener = onBecameForegroundListener;
            // Passing a null listener clears only the managed field, and the still-registered
            // trampoline skips the null callback.
            GameApi_native.ixdador_GameApi_setOnBecameForegroundListener(s_COnBecameForegroundListener);
        }
        /// <summary>
        /// Function <c>setOnBecameBackgroundListener</c>
        /// 设置游戏进入后台回调
        /// </summary>
        /// <param name = "onBecameBackgroundListener">进入后台回调事件.</param>
        public static void setOnBecameBackgroundListener(OnBecameBackgroundListener onBecameBackgroundListener)
        {
            s_onBecameBackgroundListener = onBecameBackgroundListener;
            GameApi_native.ixdador_GameApi_setOnBecameBackgroundListener(s_COnBecameBackgroundListener);
        }
        /// <summary>
        /// Function <c>setOnAwakenListener</c>
        /// 设置后台唤醒回调
        /// </summary>
        /// <param name = "onAwakenListener">后台唤醒回调事件.</param>
        public static void setOnAwakenListener(OnAwakenListener onAwakenListener)
        {
            s_onAwakenListener = onAwakenListener;
            GameApi_native.ixdador_GameApi_setOnAwakenListener(s_COnAwakenListener);
        }
        /// <summary>
        /// 检查签名
        /// </summary>
        /// <returns>true表示签名正确，false表示签名不正确.</returns>
        public static bool checkSignature()
        {
            return GameApi_native.ixdador_GameApi_checkSignature();
        }
        /// <summary>
        /// 通过包名检查App是否已经安装
        /// </summary>
        /// <param name = "packageName">需要检查是否已经安装的App包名.</param>
        public static void checkAppInstalled(string packageName)
        {
            GameApi_native.ixdador_GameApi_checkAppInstalled(packageName);
        }

        /// <summary>
        /// 显示土司
        /// </summary>
        /// <param name = "text">土司内容.</param>
        public static void showToast(string text)
        {
            GameApi_native.ixdador_GameApi_showToast(text);
        }
        /// <summary>
        /// 是否有更多游戏
        /// </summary>
        /// <returns>true表示需要显示更多游戏，false表示不需要显示更多游戏.</returns>
        public static bool isMoreGame()
        {
            return GameApi_native.ixdador_GameApi_isMoreGame();
        }
        /// <summary>
        /// 更多游戏
        /// </summary>
        public static void openMoreGame()
        {
            GameApi_native.ixdador_GameApi_openMoreGame();
        }
        /// <summary>
        /// 是否有退出游戏
        /// </summary>
        /// <returns>true表示需要显示退出游戏，false表示不需要显示退出游戏.</returns>
        public static bool isExitGame()
        {
            return GameApi_native.ixdador_GameApi_isExitGame();
        }
        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name = "openExitGameCallback">退出游戏回调.</param>
        public static void openExitGame(OpenExitGameCallback openExitGameCallback)
        {
            // Replaces any exit callback still pending, and the trampoline clears it after the
            // first native response.
            s_openExitGameCallback = openExitGameCallback;
            GameApi_native.ixdador_GameApi_openExitGame(s_COpenExitGameCallback);
        }
        /// <summary>
        /// 是否有评论游戏
        /// </summary>
        /// <returns>true表示需要显示评论游戏，false表示不需要显示评论游戏.</returns>
        public static bool isComment()
        {
            return GameApi_native.ixdador_GameApi_isComment();
        }
        /// <summary>
        /// 评论游戏
        /// </summary>
        /// <param name = "onJumpReturnCallback">评论游戏回调.</param>
        public static bool openComment(OnJumpReturnCallback onJumpReturnCallback)
        {
            s_onJumpReturnCallback = onJumpReturnCallback;
            // The callback is stored before the native call, and the bool from native code goes
            // back to the caller as is.
            return GameApi_native.ixdador_GameApi_openComment(s_COnJumpReturnCallback);
        }
        /// <summary>
        /// 是否可以跳转到游戏市场
        /// </summary>
        /// <returns>true表示可以跳转到游戏市场，false表示不可以跳转到游戏市场.</returns>
        public static bool checkJumpMarket()
        {
            return GameApi_native.ixdador_GameApi_checkJumpMarket();
        }
        /// <summary>
        /// 是否可以跳转到游戏市场
        /// </summary>
        /// <param name="jumpType">跳转类型.</param>
        /// <returns>true表示可以跳转到游戏市场，false表示不可以跳转到游戏市场.</returns>
        public static bool checkJumpMarket(int jumpType)
        {
            // Giving a jump type selects the native checkJumpMarket2 entry point, and both
            // overloads return the native answer directly.
            return GameApi_native.ixdador_GameApi_checkJumpMarket2(jumpType);
        }
        /// <summary>
        /// 跳转到游戏市场
        /// </summary>
        /// <param name="onJumpReturnCallback">跳转游戏回调.</param>
        /// <returns>true表示跳转到游戏市场，false表示跳转失败.</returns>
        public static bool jumpMarket(OnJumpReturnCallback onJumpReturnCallback)
        {
            // Uses the same shared field as openComment, and the trampoline clears it after its
            // first call.
            s_onJumpReturnCallback = onJumpReturnCallback;
            return GameApi_native.ixdador_GameApi_jumpMarket(s_COnJumpReturnCallback);
        }
        /// <summary>
        /// 跳转到游戏市场
        /// </summary>
        /// <param name="onJumpReturnCallback">跳转游戏回调.</param>
        /// <param name="jumpType">跳转类型.</param>
        /// <returns>true表示跳转到游戏市场，false表示跳转失败.</returns>
        public static bool jumpMarket(OnJumpReturnCallback onJumpReturnCallback, int jumpType)
        {
            s_onJumpReturnCallback = onJumpReturnCallback;
            return GameApi_native.ixdador_GameApi_jumpMarket2(s_COnJumpReturnCallback, jumpType);
        }
        /// <summary>
        /// 跳转到游戏市场
        /// </summary>
        /// <param name="onJumpReturnCallback">跳转游戏回调.</param>
        /// <param name="jumpType">跳转类型.</param>
        /// <param name="packageName">包名、游戏id、ios appstore 链接，默认是包名.</param>
        /// <returns>true表示跳转到游戏市场，false表示跳转失败.</returns>
        public static bool jumpMarket(OnJumpReturnCallback onJumpReturnCallback, int jumpType, string packageName)
        {
            s_onJumpReturnCallback = onJumpReturnCallback;
            return GameApi_native.ixdador_GameApi_jumpMarket3(s_COnJumpReturnCallback, jumpType, packageName);
        }

        /// <summary>
        /// 是否有玩伙分享
        /// </summary>
        /// <returns>true表示有玩伙分享，false表示没有玩伙分享.</returns>
        public static bool isWhShare()
        {
            return GameApi_native.ixdador_GameApi_isWhShare();
        }
        /// <summary>
        /// 获取分享图标路径
        /// </summary>
        /// <returns>分享图标路径，空字符串表示没有获取成功.</returns>
        public static string getWhShareIconPath()
        {
            StringBuilder sb = new StringBuilder(128);
            GameApi_native.ixdador_GameApi_getWhShareIconPath(sb, 128);
            string path = sb.ToString();
            if (!string.IsNullOrEmpty(path))
            {
                path = "file:///" + path;
            }
            return path;
        }
        /// <summary>
        /// 玩伙分享
        /// </summary>
        /// <returns>true表示分享前台打开，false表示分享后台进行.</returns>
        public static bool openWhShare()
        {
            return GameApi_native.ixdador_GameApi_openWhShare();
        }
        /// <summary>
        /// 是否含有敏感词
        /// </summary>
        /// <param name="text">检查的文本内容.</param>
        /// <returns>true表示含有，false表示不含有.</returns>
        public static bool isBadWord(string text)
        {
            return GameApi_native.ixdador_GameApi_isBadWord(text);
        }
        /// <summary>
        /// 获取设备id
        /// </summary>
        /// <returns>设备id.</returns>
        public static string getUserId()
        {
            // Uses a 1024-character buffer, the largest in this file, and passes the same capacity
            // to native code.
            StringBuilder sb = new StringBuilder(1024);
            GameApi_native.ixdador_GameApi_getUserId(sb, 1024);
            return sb.ToString();
        }
        /// <summary>
        /// 获取游戏推广数据，返回null表示没有
        /// </summary>
        /// <param name = "position">位置标记，用于区分获取的是哪个位置的推广数据.</param>
        /// <returns>游戏推广数据.</returns>
        public static IPromoteAppData fetchPromotAppData(string position)
        {
            IPromoteAppData promoteAppData = null;

            // Only a positive id yields a PromoteAppData, and zero or a negative id returns null,
            // which callers must check. Example: native code returns 3 and the result wraps id 3,
            // or it returns 0 and the result is null.
            int m_id = GameApi_native.ixdador_GameApi_fetchPromotAppData(position);
            if (m_id > 0)
            {
                promoteAppData = new PromoteAppData(m_id);
            }

            return promoteAppData;
        }
    }
}
