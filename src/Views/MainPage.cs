using Xamarin.Forms;

namespace WhichSize.Views
{
    /// <summary>
    /// The first page: a navigation page over the main menu, which opens the page of the tile that
    /// the menu names in its "click" message; back returns to the menu.
    /// </summary>
    public class MainPage : NavigationPage
    {
        public MainPage() : base(new MainMenu())
        {
            MessagingCenter.Subscribe<object, int>(this, "click", async (sender, tile) =>
            {
                switch (tile)
                {
                    case 1:
                        await PushAsync(new DiscountedNumber());
                        break;
                    case 2:
                        await PushAsync(new ShoesSizeConverter());
                        break;
                    case 3:
                        await PushAsync(new DressSizeConverter());
                        break;
                    case 4:
                        await PushAsync(new AboutPage());
                        break;
                }
            });
        }
    }
}
