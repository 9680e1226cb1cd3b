using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WhichSize.Phone;
using Xamarin.Forms;

// The app keeps static state: MessagingCenter, Device.PlatformServices, Preferences, Clipboard.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WhichSize.Tests
{
    /// <summary>
    /// Starts the app as stubs/Phone does and works its pages as the user does.
    /// </summary>
    class AppDriver
    {
        public readonly App App;

        public AppDriver()
        {
            // The view models parse and format numbers with the current culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Program.StartForms();
            App = new App();
            App.SendStart();
            App.MainPage.SendAppearing();
        }

        /// <summary>
        /// A new app, on the page that the main menu's tile with this image opens.
        /// </summary>
        public static AppDriver Open(string tileImage)
        {
            var phone = new AppDriver();
            phone.Tap(tileImage);
            return phone;
        }

        public Page Page => ((NavigationPage)App.MainPage).CurrentPage;

        public IEnumerable<T> Shown<T>() => Program.Walk(Page).OfType<T>();

        /// <summary>
        /// The texts of the labels that show, as the user reads them.
        /// </summary>
        public string[] Texts => Shown<Label>().Select(label => label.Text).Where(text => !string.IsNullOrEmpty(text)).ToArray();

        /// <summary>
        /// The labels that show a result: a scale's name over its size.
        /// </summary>
        public string[] Results => Texts.Where(text => text.Contains("\n")).ToArray();

        public string[] Picked => Shown<Picker>().Select(picker => (string)picker.SelectedItem).ToArray();

        public void Tap(string image) =>
            Shown<ImageButton>().Single(button => ((FileImageSource)button.Source).File == image).SendClicked();

        public void Click(string text) => Shown<Button>().Single(button => button.Text == text).SendClicked();

        public Entry Entry(int index) => Shown<Entry>().ElementAt(index);

        public void Type(int entry, string text) => Entry(entry).Text = text;

        public void Pick(int index, string item)
        {
            var picker = Shown<Picker>().ElementAt(index);
            picker.SelectedIndex = picker.Items.IndexOf(item);
        }

        public void Pull() => Shown<RefreshView>().Single().IsRefreshing = true;

        public void Back() => App.MainPage.SendBackButtonPressed();

        public static string Clipboard => Xamarin.Essentials.Clipboard.GetTextAsync().Result;
    }
}
