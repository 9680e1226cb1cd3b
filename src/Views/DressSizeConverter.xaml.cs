/*
 * Page that loads its compiled XAML layout and binds it to a newly created view model.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WhichSize.ViewModels;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DressSizeConverter : ContentPage
    {
        public DressSizeConverter()
        {
            InitializeComponent();
            // Each construction of the page creates its own view model instance.
            BindingContext = new DressSizeConverterViewModel();
        }
    }
}
