using WhichSize.Services;
using WhichSize.ViewModels;
using WhichSize.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace WhichSize.Views
{
    public partial class ShoesSizeConverter : ContentPage
    {
    }
}
