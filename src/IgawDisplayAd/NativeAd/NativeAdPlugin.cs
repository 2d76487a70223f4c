/*
 * Owns the Java native-ad object. The constructor reads the current Activity from UnityPlayer and
 * creates the Java object with that Activity and a callback proxy wrapping the listener. Every
 * other method calls the Java method of the same name, and the three getters return Java's string
 * results as they come.
 */
using UnityEngine;

namespace IgawDisplayAd.NativeAd
{
	internal class NativeAdPlugin
	{
		private AndroidJavaObject nativeAd;
		
		public NativeAdPlugin (INativeAdEventCallbackListener listener)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentAndroidActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			// The proxy is handed to Java at construction, so callbacks are tied to the Java
			// object before create or loadAd is ever called.
			this.nativeAd = new AndroidJavaObject ("com.igaworks.displayad.nativead.unity.IgawNativeAdUnity", currentAndroidActivity, new NativeAdEventCallbackListener (listener));
		}
		
		public void create (string spotkey)
		{
			this.nativeAd.Call ("create", spotkey);
		}
		
		public void loadAd ()
		{
			this.nativeAd.Call ("loadAd");
		}

		public void destroyAd ()
		{
			this.nativeAd.Call ("destroyAd");
		}

		public string getNativeAdContents ()
		{
			string result = this.nativeAd.Call<string>("getNativeAdContents");
			return result;
		}

		public string getNativeAdImpressionURL ()
		{
			string result = this.nativeAd.Call<string>("getNativeAdImpressionURL");
			return result;
		}

		public string getNativeAdClickURL ()
		{
			string result = this.nativeAd.Call<string>("getNativeAdClickURL");
			return result;
		}

		public void impressionAction ()
		{
			this.nativeAd.Call ("impressionAction");
		}

		public void clickAction ()
		{
			this.nativeAd.Call ("clickAction");
		}
	}
}
