/*
 * Wraps a one-spot ad for C# code. The constructor stores the spot key and builds a
 * OneSpotAdPlugin with this object as its callback target, and showOneSpotAd passes the stored key
 * on every show. Java callbacks come back through the explicit IOneSpotEventCallbackListener
 * methods, each of which raises one of four events. Only the failure event carries data: an
 * ErrorResult built from the code and message.
 */
using System;
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.OneSpot
{
	public class OneSpotAd : IOneSpotEventCallbackListener
	{
		/// <summary>
		/// The empty-delegate initial values let these events be raised with no subscribers.
		/// </summary>
		public event EventHandler<EventArgs> OnOneSpotAdReceiveSuccess = delegate { };
		public event EventHandler<ErrorResult> OnOneSpotAdReceiveFailed = delegate { };
        public event EventHandler<EventArgs> OnOneSpotAdClosed = delegate { };
        public event EventHandler<EventArgs> OnVideoComplete = delegate { };
        
        private OneSpotAdPlugin oneSpotPlugin;
		private string spotKey;
		
		public OneSpotAd (string spotKey) 
		{
			this.spotKey = spotKey;
			
			// Unlike NativeAd, nothing is created with the key here; it is sent only when the ad
			// is shown.
			this.oneSpotPlugin = new OneSpotAdPlugin(this);
		}
		
		public void showOneSpotAd () 
		{
			this.oneSpotPlugin.showOneSpotAd (spotKey);
		}
		
		void IOneSpotEventCallbackListener.AdLoadSuccess ()
		{
			Debug.Log ("OnespotAd.AdLoadSuccess()");
			if (OnOneSpotAdReceiveSuccess != null)
			{
				OnOneSpotAdReceiveSuccess(this, EventArgs.Empty);
			}
		}
		
		void IOneSpotEventCallbackListener.AdLoadFailed (int errorCode, string errorMessage) {
			Debug.Log ("OnespotAd.AdLoadFailed() : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			if (OnOneSpotAdReceiveFailed != null)
			{
				ErrorResult errorResult = new ErrorResult();
				errorResult.errorCode = errorCode;
				errorResult.errorMessage = errorMessage;
				
				OnOneSpotAdReceiveFailed(this, errorResult);
			}
		}

        void IOneSpotEventCallbackListener.AdClose()
        {
            Debug.Log("OnespotAd.AdClose()");
            if (OnOneSpotAdClosed != null)
            {
                OnOneSpotAdClosed(this, EventArgs.Empty);
            }
        }

        void IOneSpotEventCallbackListener.VideoComplete()
        {
            Debug.Log("OnespotAd.VideoComplete()");
            if (OnVideoComplete != null)
            {
                OnVideoComplete(this, EventArgs.Empty);
            }
        }
    }
}
