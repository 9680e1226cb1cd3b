/*
 * Checks that the main menu, the three tile pages and the help page all show one ad banner whose
 * height follows the display's height in device units. Each case sets a display through the static
 * DeviceDisplay and puts the old one back when it ends.
 */
using System.Linq;
using Xamarin.Essentials;
using WhichSize.Services;
using Xunit;

namespace WhichSize.Tests
{
    public class BannerTests
    {
        /// <summary>
        /// Every page's banner follows the display's height in units: pixels over density.
        /// </summary>
        [Theory]
        [InlineData(1200, 32)]
        [InlineData(2160, 50)]
        [InlineData(2163, 90)]
        public void TheAdBannerHeightFollowsTheDisplay(double heightInPixels, double bannerHeight)
        {
            // Kept so that the finally block can restore it, because DeviceDisplay is static and
            // later tests would see this case's display.
            var display = DeviceDisplay.MainDisplayInfo;
            // At density 3, the cases give 400, 720 and 721 units, and the banner is 32, 50 and 90
            // high; 720 and 721 sit on either side of a step.
            DeviceDisplay.MainDisplayInfo = new DisplayInfo(heightInPixels, 3);
            try
            {
                var phone = new AppDriver();
                Assert.Equal(bannerHeight, phone.Shown<AdMobView>().Single().HeightRequest);
                foreach (var tile in new[] { "discounted.png", "shoes.png", "dress.png" })
                {
                    phone.Tap(tile);
                    Assert.Equal(bannerHeight, phone.Shown<AdMobView>().Single().HeightRequest);
                    phone.Back();
                }
                // Help is a button on the main menu, not a tile, and it opens the about page.
                phone.Click("Help");
                Assert.Equal(bannerHeight, phone.Shown<AdMobView>().Single().HeightRequest);
            }
            finally
            {
                DeviceDisplay.MainDisplayInfo = display;
            }
        }
    }
}
