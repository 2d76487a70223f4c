/*
 * Bridges Java native-ad callbacks into C#. As an AndroidJavaProxy it stands in for the Java
 * interface named by the constant. When Java calls AdLoadSuccess or AdLoadFailed, the proxy
 * invokes the same-named method here, which logs the call and forwards the arguments unchanged to
 * the INativeAdEventCallbackListener given at construction.
 */
using UnityEngine;

namespace IgawDisplayAd.NativeAd
{
	internal class NativeAdEventCallbackListener : AndroidJavaProxy
	{
		private INativeAdEventCallbackListener listener;
		/// <summary>
		/// Must equal the fully qualified name of the Java callback interface, because the base
		/// constructor builds the proxy from it.
		/// </summary>
		public const string ANDROID_NATIVEAD_CALLBACK_CLASS_NAME = "com.igaworks.displayad.nativead.unity.IgawNativeAdUnityCallbackListener";
		
		internal NativeAdEventCallbackListener (INativeAdEventCallbackListener listener) : base(ANDROID_NATIVEAD_CALLBACK_CLASS_NAME)
		{
            this.listener = listener;
		}
		
		/// <summary>
		/// Private but still called: the proxy matches Java calls by method name and arguments, so
		/// renaming this method or changing its eleven parameters would cut off the success
		/// callback.
		/// </summary>
		private void AdLoadSuccess (string title,
		                            string iconImgURL, 
		                            int iconHeight,
		                            int iconWidth,
		                            string summary_description,
		                            string detail_description,
		                            string screenshotsImgURL,
		                            int screenShotsHeight,
		                            int screenShotsWidth,
		                            string rating,
		                            string action)
		{
			Debug.Log ("NativeAdEventCallbackListener : AdLoadSuccess");
			if (this.listener != null) {
				this.listener.AdLoadSuccess (title, 
				                             iconImgURL, 
				                             iconHeight, 
				                             iconWidth, 
				                             summary_description, 
				                             detail_description, 
				                             screenshotsImgURL,
				                             screenShotsHeight,
				                             screenShotsWidth,
				                             rating, 
				                             action);
			}
		}
		
		private void AdLoadFailed (int errorCode, string errorMessage)
		{
			Debug.Log ("NativeAdEventCallbackListener : AdLoadFailed : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			if (this.listener != null) {
				this.listener.AdLoadFailed (errorCode, errorMessage);
			}
		}
	}
}
