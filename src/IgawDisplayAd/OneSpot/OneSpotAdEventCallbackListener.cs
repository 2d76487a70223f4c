/*
 * Proxies the Java one-spot callback interface named by the constant. Java calls to AdLoadSuccess,
 * AdLoadFailed, AdClose and VideoComplete reach the same-named private methods here. Each one logs
 * the call and forwards it to the IOneSpotEventCallbackListener, skipping the forward when that
 * listener is null.
 */
using UnityEngine;

namespace IgawDisplayAd.OneSpot
{
	internal class OneSpotAdEventCallbackListener : AndroidJavaProxy
	{
		private IOneSpotEventCallbackListener listener;
		/// <summary>
		/// Must match the Java interface's fully qualified name. This one-spot interface is
		/// separate from the common callback interface that the popup proxy uses.
		/// </summary>
		public const string ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpotCallbackListener";
		
		internal OneSpotAdEventCallbackListener (IOneSpotEventCallbackListener listener) : base(ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME)
		{
			this.listener = listener;
		}
		
		private void AdLoadSuccess ()
		{
			Debug.Log ("OneSpotAdEventCallbackListener : AdLoadSuccess");
			if (listener != null) {
				this.listener.AdLoadSuccess ();
			}
		}
		
		private void AdLoadFailed (int errorCode, string errorMessage)
		{
			Debug.Log ("OneSpotAdEventCallbackListener : AdLoadFailed : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			if (listener != null) {
				this.listener.AdLoadFailed (errorCode, errorMessage);
			}
		}

        private void AdClose()
        {
            Debug.Log("OneSpotAdEventCallbackListener : AdClose");
            if (listener != null)
            {
                this.listener.AdClose();
            }
        }

        private void VideoComplete()
        {
            Debug.Log("OneSpotAdEventCallbackListener : VideoComplete");
            if (listener != null)
            {
                this.listener.VideoComplete();
            }
        }
    }
}
