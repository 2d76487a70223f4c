// Stand-in for the IGAWorks interstitial ad (an ad service): there is no ad network here, so a
// request loads nothing and reports that it failed.
using System;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.Interstitial
{
    public class Interstitial
    {
        public event EventHandler<EventArgs> OnInterstitialReceiveSuccess = delegate { };
        public event EventHandler<ErrorResult> OnInterstitialReceiveFailed = delegate { };
        public event EventHandler<EventArgs> OnInterstitialClosed = delegate { };

        public Interstitial(string spotKey) { }

        public void showInterstitialAd()
        {
            OnInterstitialReceiveFailed(this, IgawDisplayAdPlugin.NoAd());
        }
    }
}
