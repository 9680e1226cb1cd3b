/*
 * A Forms view with a bindable AdUnitId string (one-way, empty by default) and a static helper
 * that picks a banner height from the main display. Pixel height divided by density gives units:
 * up to 400 gives 32, up to 720 gives 50, taller gives 90.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WhichSize.Services
{
    public class AdMobView : View
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdMobView), string.Empty, defaultBindingMode: BindingMode.OneWay);
        public string AdUnitId
        {
            get => (string)GetValue(AdUnitIdProperty);
            set => SetValue(AdUnitIdProperty, value);
        }
        public static int GetAdMobBannerHeight()
        {

            var displayInfo = DeviceDisplay.MainDisplayInfo;
            var displayHeightDPs = displayInfo.Height / displayInfo.Density;

            if (displayHeightDPs <= 400)
            {
                return 32;
            }
            if (displayHeightDPs <= 720)
            {
                return 50;
            }
            else
            {
                return 90;
            }

        }
    }
}
