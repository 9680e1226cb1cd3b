/*
 * Code-behind for a Xamarin.Forms page that loads its compiled XAML and binds a view model.
 */
using WhichSize.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscountedNumber : ContentPage
    {
        public DiscountedNumber()
        {
            InitializeComponent();

            // Each page instance creates its own view model, so no state is shared between pages.
            BindingContext = new DiscountedNumberViewModel();
        }
    }
}
