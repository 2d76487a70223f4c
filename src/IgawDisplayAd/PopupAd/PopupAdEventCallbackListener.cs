/*
 * Proxies the common Java callback interface named by the constant. The proxy dispatches Java
 * calls by name to the private AdLoadSuccess, AdLoadFailed and AdClose methods here. Each one logs
 * the call and forwards it to the IEventCallbackListener when that listener is set.
 */
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.PopupAd
{
	internal class PopupAdEventCallbackListener : AndroidJavaProxy
	{
		private IEventCallbackListener listener;
		public const string ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityCallbackListener";
		
		internal PopupAdEventCallbackListener (IEventCallbackListener listener) : base(ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME)
		{
			this.listener = listener;
		}
		
		/// <summary>
		/// Renaming these private methods would break dispatch from Java, since the proxy finds
		/// them by name.
		/// </summary>
		private void AdLoadSuccess ()
		{
			Debug.Log ("PopupAdEventCallbackListener : AdLoadSuccess");
			if (listener != null) {
				this.listener.AdLoadSuccess ();
			}
		}
		
		private void AdLoadFailed (int errorCode, string errorMessage)
		{
			Debug.Log ("PopupAdEventCallbackListener : AdLoadFailed : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			if (listener != null) {
				this.listener.AdLoadFailed (errorCode, errorMessage);
			}
		}

		private void AdClose ()
		{
			Debug.Log ("PopupAdEventCallbackListener : AdClose");
			if (listener != null) {
				this.listener.AdClose ();
			}
		}
	}
}
