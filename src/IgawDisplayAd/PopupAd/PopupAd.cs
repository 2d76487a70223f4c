/*
 * Wraps a popup ad for C# code. The constructor stores the spot key and builds a PopupAdPlugin
 * that reports back to this object, and showPopupAd sends the stored key on each show. Java
 * callbacks arrive through the explicit IEventCallbackListener methods, which raise the success,
 * failure or closed event. The failure event carries an ErrorResult built from the code and
 * message.
 */
using System;
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.PopupAd
{
	public class PopupAd : IEventCallbackListener
	{
		public event EventHandler<EventArgs> OnPopupAdReceiveSuccess = delegate { };
		public event EventHandler<ErrorResult> OnPopupAdReceiveFailed = delegate { };
		public event EventHandler<EventArgs> OnPopupAdClosed = delegate { };

		private PopupAdPlugin popupAdPlugin;
		private string spotKey;
		
		public PopupAd (string spotKey) 
		{
			this.spotKey = spotKey;
			
			this.popupAdPlugin = new PopupAdPlugin(this);
		}
		
		public void showPopupAd () 
		{
			this.popupAdPlugin.showPopupAd (spotKey);
		}

		void IEventCallbackListener.AdLoadSuccess ()
		{
			Debug.Log ("PopupAd.AdLoadSuccess()");
			if (OnPopupAdReceiveSuccess != null)
			{
				OnPopupAdReceiveSuccess(this, EventArgs.Empty);
			}
		}
		
		void IEventCallbackListener.AdLoadFailed (int errorCode, string errorMessage) {
			Debug.Log ("PopupAd.AdLoadFailed() : errorCode > " + errorCode + ", errorMessage > " + errorMessage);
			if (OnPopupAdReceiveFailed != null)
			{
				ErrorResult errorResult = new ErrorResult();
				errorResult.errorCode = errorCode;
				errorResult.errorMessage = errorMessage;
				
				OnPopupAdReceiveFailed(this, errorResult);
			}
		}
				
		void IEventCallbackListener.AdClose ()
		{
			Debug.Log ("PopupAd.AdClose()");
			if (OnPopupAdClosed != null)
			{
				OnPopupAdClosed(this, EventArgs.Empty);
			}
		}
	}
}
