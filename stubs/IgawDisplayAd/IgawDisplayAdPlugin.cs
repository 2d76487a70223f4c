// Stand-in for the IGAWorks display-ad plug-in (an ad service): there is no ad network here, so the
// ending ad never shows and its failure callback is called.
using IgawDisplayAd.Common;

namespace IgawDisplayAd
{
    public static class IgawDisplayAdPlugin
    {
        public delegate void onBtnClickListener(bool finish);
        public delegate void onEndingAdFailedToShow();
        public delegate void onEndingAdShowed();

        public static onBtnClickListener OnBtnClickListener;
        public static onEndingAdFailedToShow OnEndingAdFailedToShow;
        public static onEndingAdShowed OnEndingAdShowed;

        public static void init() { }
        public static void setRefreshTime(int seconds) { }
        public static void destroy() { }

        public static void showEndingAd(string spotKey)
        {
            OnEndingAdFailedToShow?.Invoke();
        }

        internal static ErrorResult NoAd()
        {
            return new ErrorResult { errorCode = -1, errorMessage = "No ad network" };
        }
    }
}
