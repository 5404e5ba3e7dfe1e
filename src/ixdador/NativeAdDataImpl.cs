/*
 * Wraps an id from fetchNativeAdData and hands that id to every AdsApi_native call it makes. Text
 * fields come from one keyed lookup. Exposure and click reports are tagged "unity", and destroy
 * releases the native data.
 */
using System.Text;

namespace ixdador {
	class NativeAdDataImpl :NativeAdData {
		private int mNativeAdDataId;

		internal NativeAdDataImpl(int nativeAdDataId) {
			this.mNativeAdDataId = nativeAdDataId;
		}

		private string getValue(string key) {
			// Native code writes the value into this buffer, given 256 as its capacity.
			StringBuilder sb = new StringBuilder(256);
			AdsApi_native.ixdador_AdsApi_getNativeAdDataValue(mNativeAdDataId, key, sb, 256);
			return sb.ToString();
		}

		public string getTitle() {
			return getValue ("title");
		}

		public string getDesc() {
			return getValue ("desc");
		}

		public string getIconUrl() {
			return getValue ("iconUrl");
		}

		public string getImgUrl() {
			return getValue ("imgUrl");
		}

		public string getLogoUrl() {
			return getValue ("logoUrl");
		}

		public void onExposured() {
			AdsApi_native.ixdador_AdsApi_nativeAdDataOnExposured (mNativeAdDataId, "unity");
		}

		public void onClicked() {
			AdsApi_native.ixdador_AdsApi_nativeAdDataOnClicked (mNativeAdDataId, "unity");
		}

		public void destroy() {
			AdsApi_native.ixdador_AdsApi_destroyNativeAdData (mNativeAdDataId);
		}
	}
}
