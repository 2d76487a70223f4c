/*
 * Carries one loaded native ad's text, image URLs, image sizes, rating and action. NativeAd fills
 * every property from the Java success callback and sends the object as the event payload, which
 * is why it derives from EventArgs.
 */
using System;

namespace IgawDisplayAd.NativeAd
{
	public class NativeAdModel : EventArgs
	{
		public NativeAdModel ()
		{
		}

		public String title { get; set; }
		public String iconImgURL { get; set; }
		public int iconHeight { get; set; }
		public int iconWidth { get; set; }
		public String summary_description { get; set; }
		public String detail_description { get; set; }
		public String screenshotsImgURL { get; set; }
		public int screenShotsHeight { get; set; }
		public int screenShotsWidth { get; set; }
		public String rating { get; set; }
		public String action { get; set; }
	}
}
