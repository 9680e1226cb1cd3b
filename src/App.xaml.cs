/*
 * Application entry object that loads its XAML resources and shows MainPage as the root page; the
 * start, sleep and resume hooks do nothing.
 */
using WhichSize.Services;
using WhichSize.Views;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WhichSize
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
