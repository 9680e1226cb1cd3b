/*
 * Code-behind for a compiled XAML page that builds its layout, then binds it to a new shoe size
 * converter view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WhichSize.ViewModels;

namespace WhichSize.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoesSizeConverter : ContentPage
    {
        public ShoesSizeConverter()
        {
            InitializeComponent();
            // Each page instance gets its own view model, assigned after InitializeComponent
            // creates the XAML elements.
            BindingContext = new ShoesSizeConverterViewModel();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
        }
    }
}
