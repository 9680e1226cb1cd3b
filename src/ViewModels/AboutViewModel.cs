/*
 * Supplies the bindings for the about page: two commands that each open a fixed web page in the
 * device browser, and an ad banner height chosen from the current screen height.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WhichSize.ViewModels
{
    public class AboutViewModel
	{
		public AboutViewModel()
		{
			OpenWebCommand = new Command(async () => await Browser.OpenAsync("http://www.studio.example"));
            OpenWebCommand2 = new Command(async () => await Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.example.whichsize"));
        }

		public ICommand OpenWebCommand { get; }
        public ICommand OpenWebCommand2 { get; }

        public int AdMobBannerHeight
        {
            get { return GetAdMobBannerHeight(); }
        }

        /// <summary>
        /// Divides the screen height in pixels by the display density to get device-independent
        /// units, then picks a band. For example, 1280 px at density 2 is 640, which gives 50.
        /// </summary>
        public static int GetAdMobBannerHeight()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var screenHeight = mainDisplayInfo.Height / mainDisplayInfo.Density;
            if (screenHeight <= 400)
                return 32;
            if (screenHeight <= 720)
                return 50;
            return 90;
        }
    }
}
