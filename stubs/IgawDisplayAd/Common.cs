// Stand-in for the IGAWorks display-ad SDK (an ad service): the callback interfaces and the error
// result that the ad classes in src/IgawDisplayAd use.
using System;

namespace IgawDisplayAd.Common
{
    public interface IEventCallbackListener
    {
        void AdLoadSuccess();
        void AdLoadFailed(int errorCode, string errorMessage);
        void AdClose();
    }

    public class ErrorResult : EventArgs
    {
        public int errorCode;
        public string errorMessage;
    }
}

namespace IgawDisplayAd
{
    public interface IOneSpotEventCallbackListener
    {
        void AdLoadSuccess();
        void AdLoadFailed(int errorCode, string errorMessage);
        void AdClose();
        void VideoComplete();
    }

    public interface INativeAdEventCallbackListener
    {
        void AdLoadSuccess(string title, string iconImgURL, int iconHeight, int iconWidth, string summary_description,
            string detail_description, string screenshotsImgURL, int screenShotsHeight, int screenShotsWidth,
            string rating, string action);
        void AdLoadFailed(int errorCode, string errorMessage);
    }
}
