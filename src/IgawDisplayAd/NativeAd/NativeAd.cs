/*
 * Exposes a native ad to C# code as two events. The constructor builds a NativeAdPlugin with this
 * object as its callback target and immediately calls create with the spot key; the public methods
 * forward one to one to that plugin. Java results arrive through the explicit
 * INativeAdEventCallbackListener methods, which pack the arguments into a NativeAdModel or an
 * ErrorResult and raise the matching event.
 */
using System;
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.NativeAd
{
	public class NativeAd : INativeAdEventCallbackListener
	{
        /// <summary>
        /// Starting each event with an empty delegate lets it be raised with no subscribers, and
        /// removing every handler still leaves that delegate in place.
        /// </summary>
        public event EventHandler<NativeAdModel> OnNativeAdRequestSucceeded = delegate { };
        public event EventHandler<ErrorResult> OnNativeAdRequestFailed = delegate { };

		private NativeAdPlugin nativeAdPlugin;
		private NativeAdEventCallbackListener listener;
		private string spotKey;

		public NativeAd (string spotKey)
		{
			this.spotKey = spotKey;

			// The plugin, and with it the Java object and its callback proxy, must exist before
			// create is called on it.
			this.nativeAdPlugin = new NativeAdPlugin(this);
			nativeAdPlugin.create(spotKey);
		}

		public void loadAd ()
		{
			nativeAdPlugin.loadAd ();
		}

		public void destroyAd ()
		{
			nativeAdPlugin.destroyAd ();
		}
		public void getNativeAdContents ()
		{
			nativeAdPlugin.getNativeAdContents ();
		}

		public void getNativeAdImpressionURL ()
		{
			nativeAdPlugin.getNativeAdImpressionURL ();
		}

		public void getNativeAdClickURL ()
		{
			nativeAdPlugin.getNativeAdClickURL ();
		}

		public void impressionAction ()
		{
			nativeAdPlugin.impressionAction ();
		}

		public void clickAction ()
		{
			nativeAdPlugin.clickAction ();
		}
        	
		/// <summary>
		/// As an explicit interface implementation it is not part of NativeAd's public surface and
		/// is reached through the proxy. It copies all eleven Java values into a new model for each
		/// load.
		/// </summary>
		void INativeAdEventCallbackListener.AdLoadSuccess (string title,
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
			Debug.Log ("NativeAd.AdLoadSuccess()");
            if (OnNativeAdRequestSucceeded != null)
            {
                NativeAdModel nativeModel = new NativeAdModel();
                nativeModel.title = title;
                nativeModel.iconImgURL = iconImgURL;
                nativeModel.iconHeight = iconHeight;
                nativeModel.iconWidth = iconWidth;
                nativeModel.summary_description = summary_description;
                nativeModel.detail_description = detail_description;
                nativeModel.screenshotsImgURL = screenshotsImgURL;
                nativeModel.screenShotsHeight = screenShotsHeight;
                nativeModel.screenShotsWidth = screenShotsWidth;
                nativeModel.rating = rating;
                nativeModel.action = action;

                OnNativeAdRequestSucceeded(this, nativeModel);
            }
		}
		
		/// <summary>
		/// Failure values become an ErrorResult, the same payload type the one-spot and popup
		/// wrappers raise.
		/// </summary>
		void INativeAdEventCallbackListener.AdLoadFailed (int errorCode, string errorMessage)
		{
			Debug.Log ("NativeAd.AdLoadFailed() : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			
            if (OnNativeAdRequestFailed != null)
            {
                ErrorResult errorResult = new ErrorResult();
                errorResult.errorCode = errorCode;
                errorResult.errorMessage = errorMessage;

                OnNativeAdRequestFailed(this, errorResult);
            }
        }
    }
}
