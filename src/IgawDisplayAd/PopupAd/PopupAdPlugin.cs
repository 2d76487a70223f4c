/*
 * Creates the Java popup object with the current Activity and a callback proxy for the listener,
 * and forwards showPopupAd with the key given on each call.
 */
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.PopupAd
{
	internal class PopupAdPlugin
	{
		private AndroidJavaObject popupAd;
		
		public PopupAdPlugin (IEventCallbackListener listener)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentAndroidActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			this.popupAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityPopupAd", currentAndroidActivity, new PopupAdEventCallbackListener (listener));
		}
		
		public void showPopupAd (string spotkey)
		{
			this.popupAd.Call ("showPopupAd", spotkey);
		}
	}
}
