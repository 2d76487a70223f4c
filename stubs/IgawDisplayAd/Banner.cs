// Stand-in for the IGAWorks banner ad (an ad service): there is no ad network here, so a banner
// request loads nothing and reports that it failed.
using System;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.Banner
{
    public class Banner
    {
        public const int GRAVITY_BOTTOM = 0;

        public event EventHandler<EventArgs> OnBannerAdReceiveSuccess = delegate { };
        public event EventHandler<ErrorResult> OnBannerAdReceiveFailed = delegate { };

        public Banner(string spotKey, int gravity) { }

        public void startBannerAd()
        {
            OnBannerAdReceiveFailed(this, IgawDisplayAdPlugin.NoAd());
        }

        public void setVisibility(bool visible) { }
        public void pauseBannerAd() { }
        public void stopBannerAd() { }
    }
}
