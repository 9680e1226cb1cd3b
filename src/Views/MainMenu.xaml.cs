/*
 * Main menu page that sizes its AdMob banner each time it appears and turns each of its six button
 * clicks into a MessagingCenter "click" message carrying a number from 1 to 6, leaving any
 * reaction to subscribers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WhichSize.Services;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : ContentPage
    {
        public MainMenu()
        {          
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // The banner height is applied here rather than in the constructor, so it is set again
            // each time the page comes back into view.
            base.OnAppearing();

            // Set the AdMob banner height
            AdMobBanner.HeightRequest = AdMobView.GetAdMobBannerHeight();
        }

        // Discounted
        private void Button_Clicked_1(object sender, EventArgs e)
        {
            // A subscriber receives this only if it subscribes to "click" with the same object and
            // int type arguments.
            MessagingCenter.Send<object, int>(this, "click", 1);                       
        }

        // Shoes
        private void Button_Clicked_2(object sender, EventArgs e)
        {
            MessagingCenter.Send<object, int>(this, "click", 2);
        }

        // Dress
        private void Button_Clicked_3(object sender, EventArgs e)
        {
            MessagingCenter.Send<object, int>(this, "click", 3);            
        }

        // Help
        private void Button_Clicked_4(object sender, EventArgs e)
        {
            MessagingCenter.Send<object, int>(this, "click", 4);            
        }

        /// <summary>
        /// Buttons 5 and 6 follow the same pattern, and only the number sent differs.
        /// </summary>
        private void Button_Clicked_5(object sender, EventArgs e)
        {
            MessagingCenter.Send<object, int>(this, "click", 5);
        }

        private void Button_Clicked_6(object sender, EventArgs e)
        {

            MessagingCenter.Send<object, int>(this, "click", 6);
        }
    }
}
