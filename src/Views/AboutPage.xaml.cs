/*
 * Shows the about page from its compiled XAML, with a new AboutViewModel as the context for its
 * bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WhichSize.ViewModels;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
            BindingContext = new AboutViewModel();
        }
    }
}
