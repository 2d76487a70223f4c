/*
 * Holds the Java one-spot object, created with the current Activity and a callback proxy for the
 * listener, and forwards showOneSpotAd with whatever spot key each call supplies.
 */
using UnityEngine;

namespace IgawDisplayAd.OneSpot
{
	internal class OneSpotAdPlugin
	{
		private AndroidJavaObject oneSpotAd;
		
		public OneSpotAdPlugin (IOneSpotEventCallbackListener listener)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentAndroidActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			this.oneSpotAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpot", currentAndroidActivity, new OneSpotAdEventCallbackListener (listener));
		}
		
		public void showOneSpotAd (string spotKey)
		{
			this.oneSpotAd.Call ("showOneSpotAd", spotKey);
		}
	}
}
