/*
 * A static facade over the native ad functions in AdsApi_native. Most methods forward their
 * arguments straight through. The methods that take callbacks keep the managed delegates in static
 * dictionaries, keyed either by an incrementing int (open result and close) or by ad position name
 * (readiness). Native code gets one shared static delegate plus that key. When native code calls
 * back, the matching delegate is looked up under its dictionary's lock and queued onto the app
 * main thread through ThreadUtil.runOnAppMainThread. Per-open callbacks are dropped once they
 * fire, while readiness callbacks stay until they are replaced.
 */
using System.Collections.Generic;
using AOT;
using System.Text;

namespace ixdador {
	public class AdsApi {
		/// <summary>
		/// Pre-incremented per open, so the first keyed open uses 1, the next 2, and so on.
		/// </summary>
		private static int s_openAdCallbackKey = 0;
		/// <summary>
		/// Holds entries only for opens that passed a non-null result callback, so a native result
		/// for any other key finds nothing and is ignored.
		/// </summary>
		private static Dictionary <int, OpenAdResultCallback> s_openAdResultCallbacks = new Dictionary<int, OpenAdResultCallback>();
		private static Dictionary <int, OnAdCloseCallback> s_onAdCloseCallbacks = new Dictionary<int, OnAdCloseCallback>();
		// Held in static fields, since native code keeps the pointers after the call returns.
		private static AdsApi_native.COpenAdResultCallback s_cOpenAdResultCallback = s_COpenAdResultCallback;
		private static AdsApi_native.COnAdCloseCallback s_cOnAdCloseCallback = s_COnAdCloseCallback;

		/// <summary>
		/// Native code calls back through this static method; the attribute lets AOT builds marshal
		/// it as a function pointer. The call may arrive off the main thread, so the tables are
		/// read and changed under their lock, and the callback is queued after it is let go.
		/// </summary>
		[MonoPInvokeCallback(typeof(AdsApi_native.COpenAdResultCallback))]
		static void s_COpenAdResultCallback (bool isSuccess, int key){
			OpenAdResultCallback callback;
			lock (s_openAdResultCallbacks){
				// The removal makes each key fire at most once.
				if (s_openAdResultCallbacks.TryGetValue(key, out callback)){
					s_openAdResultCallbacks.Remove(key);
				}
			}
			// Null when the key was never registered or has already fired.
			if (callback != null){
				ThreadUtil.runOnAppMainThread((System.Action)delegate(){
					callback (isSuccess);
				});
			}
		}

		private static Dictionary <string, AdReadyChangedCallback> s_adReadyChangedCallbacks = new Dictionary<string, AdReadyChangedCallback>();
		// Held in a static field, since native code keeps the pointer after the call returns.
		private static AdsApi_native.CAdReadyChangedCallback s_cAdReadyChangedCallback = s_CAdReadyChangedCallback;

		/// <summary>
		/// Looked up by position name and not removed, so the same callback runs on every readiness
		/// change for that position.
		/// </summary>
		[MonoPInvokeCallback(typeof(AdsApi_native.CAdReadyChangedCallback))]
		static void s_CAdReadyChangedCallback (string adPositionName, bool isReady){
			AdReadyChangedCallback callback;
			lock (s_adReadyChangedCallbacks){
				s_adReadyChangedCallbacks.TryGetValue(adPositionName, out callback);
			}
			if (callback != null){
				ThreadUtil.runOnAppMainThread((System.Action)delegate(){
					callback (isReady);
				});
			}
		}

		/// <summary>
		/// Mirrors the open-result path using its own table, so the result and close callbacks for
		/// one key are consumed independently.
		/// </summary>
		[MonoPInvokeCallback(typeof(AdsApi_native.COnAdCloseCallback))]
		static void s_COnAdCloseCallback (bool isReward, int key){
			OnAdCloseCallback callback;
			lock (s_onAdCloseCallbacks){
				if (s_onAdCloseCallbacks.TryGetValue(key, out callback)){
					s_onAdCloseCallbacks.Remove(key);
				}
			}
			if (callback != null){
				ThreadUtil.runOnAppMainThread((System.Action)delegate(){
					callback (isReward);
				});
			}
		}

		
		/// <summary>
		/// Assigning by indexer replaces any earlier callback for the same position. The managed
		/// table is filled before native registration, so a callback arriving right away still
		/// finds its delegate.
		/// </summary>
		public static void addAdReadyChangedCallback (string adPositionName, AdReadyChangedCallback callback){
			lock (s_adReadyChangedCallbacks){
				s_adReadyChangedCallbacks[adPositionName] = callback;
			}
			AdsApi_native.ixdador_AdsApi_addAdReadyChangedCallback(adPositionName, s_cAdReadyChangedCallback);
		}
		
		public static void removeAdReadyChangedCallback (string adPositionName){
			AdsApi_native.ixdador_AdsApi_removeAdReadyChangedCallback(adPositionName);
		}

		public static bool isAdReady (string adPositionName){
			return AdsApi_native.ixdador_AdsApi_isAdReady (adPositionName);
		}

		public static bool isAdReady(string adPositionName, string type){
			return AdsApi_native.ixdador_AdsApi_isAdReady2 (adPositionName, type);
		}

		public static void switchOnAd (){
			AdsApi_native.ixdador_AdsApi_switchOnAd ();
		}

		public static void switchOffAd (){
			AdsApi_native.ixdador_AdsApi_switchOffAd ();
		}

		public static void openAd (string adPositionName){
			AdsApi_native.ixdador_AdsApi_openAd (adPositionName);
		}
		// openAdResultCallback将不被调用
		public static void openAd (string adPositionName, OpenAdResultCallback openAdResultCallback){
			// Passing null for the close callback means no close entry is stored for this key.
			openAd (adPositionName, openAdResultCallback, null);
		}

		// openAdResultCallback在主线程中调用
		public static void openAd (string adPositionName, OpenAdResultCallback openAdResultCallback, OnAdCloseCallback onAdCloseCallback){
			// One key is shared by both callbacks, so native code reports the result and the close
			// with the same number.
			int key = ++s_openAdCallbackKey;
			if (openAdResultCallback != null){
				lock (s_openAdResultCallbacks){
					s_openAdResultCallbacks.Add(key, openAdResultCallback);
				}
			}
			if (onAdCloseCallback != null){
				lock (s_onAdCloseCallbacks){
					s_onAdCloseCallbacks.Add(key, onAdCloseCallback);
				}
			}
			// Both tables are filled before this call, so a result that native code delivers
			// immediately can still be matched.
			AdsApi_native.ixdador_AdsApi_openAd_with_key(adPositionName, s_cOpenAdResultCallback, s_cOnAdCloseCallback, key);
		}

		public static void closeAd (string adPositionName){
			AdsApi_native.ixdador_AdsApi_closeAd (adPositionName);
		}

		public static void closeAllBannerAd(){
			AdsApi_native.ixdador_AdsApi_closeAllBannerAd ();
		}

		public static void loadNativeAdData (string adPositionName, int count = 1){
			AdsApi_native.ixdador_AdsApi_loadNativeAdData (adPositionName, count);
		}

		public static int getLoadedNativeAdDataCount (string adPositionName){
			return AdsApi_native.ixdador_AdsApi_getLoadedNativeAdDataCount (adPositionName);
		}

		// 拉取原生广告
		public static NativeAdData fetchNativeAdData (string adPositionName){
			// Native code returns -1 when no loaded ad is available, and that case becomes null.
			// Any other id is wrapped so later calls pass it back to native code.
			int nativeAdDataId = AdsApi_native.ixdador_AdsApi_fetchNativeAdData (adPositionName);
			if (nativeAdDataId != -1) {
				return new NativeAdDataImpl (nativeAdDataId);
			}
			return null;
		}


		public static string getAdPositionParam (string adPositionName, string valueName){
			// The capacity is also passed as the length, so native code can fit the value into
			// this 1024-character buffer.
			StringBuilder sb = new StringBuilder(1024);
			AdsApi_native.ixdador_AdsApi_getAdPositionParam (adPositionName, valueName, sb, 1024);
			return sb.ToString ();
		}

		public static int getAdPositionParamInt (string adPositionName, string valueName, int defValue = 0){
			string valueText = getAdPositionParam (adPositionName, valueName);
			// Text that int.Parse rejects, such as "abc" or a value past int range, is caught, and
			// defValue is returned instead.
			try {
				return int.Parse(valueText);
			} catch{
			}
			return defValue;
		}

		public static int getVideoLimitOpenNum() {
			return AdsApi_native.ixdador_AdsApi_getVideoLimitOpenNum ();
		}
	}
}
