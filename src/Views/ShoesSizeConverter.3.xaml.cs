using WhichSize.Services;
using WhichSize.ViewModels;
using WhichSize.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoesSizeConverter : ContentPage
    {
        /// <summary>
        /// The page takes its view model at construction, so each new page starts from a fresh
        /// ShoesSizeConverterViewModel rather than sharing one.
        /// </summary>
        public ShoesSizeConverter()
        {
            InitializeComponent();
            BindingContext = new ShoesSizeConverterViewModel();
        }

    }
}
