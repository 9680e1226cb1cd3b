// Stand-in for the phone's Xamarin.Forms platform and screen. No Xamarin.Forms platform runs here,
// so this console program does the phone's part and no more: it starts Xamarin.Forms, creates the
// app, shows the current page as text and takes the user's taps and typing from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WhichSize.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace WhichSize.Phone
{
    public static class Program
    {
        /// <summary>
        /// Starts Xamarin.Forms as a phone's platform does; App can be created after this.
        /// </summary>
        public static void StartForms()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
        }

        static App app;
        static readonly List<Element> controls = new List<Element>();

        static void Main()
        {
            StartForms();
            app = new App();
            app.SendStart();
            app.MainPage.SendAppearing();
            Show();

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var answer = Run(line.Trim());
                if (answer == null)
                    Show();
                else
                    Console.WriteLine(answer);
            }
        }

        /// <summary>
        /// Carries out one command; gives null when it was done, else the answer to show.
        /// </summary>
        static string Run(string line)
        {
            var words = line.Split(new[] { ' ' }, 3);
            var page = CurrentPage();
            if (words[0] == "back")
            {
                app.MainPage.SendBackButtonPressed();
                return null;
            }
            if (words[0] == "pull")
            {
                var refreshView = Walk(page).OfType<RefreshView>().FirstOrDefault();
                if (refreshView == null)
                    return "Nothing to pull on this page.";
                refreshView.IsRefreshing = true;
                return null;
            }
            if (words.Length < 2 || !int.TryParse(words[1], out var number) || number < 1 || number > controls.Count)
                return "Unknown command or number: " + line;
            var control = controls[number - 1];
            var text = words.Length > 2 ? words[2] : "";
            switch (words[0])
            {
                case "tap" when control is Button button:
                    button.SendClicked();
                    return null;
                case "tap" when control is ImageButton imageButton:
                    imageButton.SendClicked();
                    return null;
                case "tap" when control is Label label:
                    foreach (var tap in label.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(label);
                    return null;
                case "type" when control is Entry entry:
                    entry.Text = text;
                    return null;
                case "pick" when control is Picker picker && picker.IsEnabled:
                    var index = picker.Items.IndexOf(text);
                    if (index < 0)
                        return "No such item: " + text;
                    picker.SelectedIndex = index;
                    return null;
            }
            return "Unknown command or number: " + line;
        }

        static Page CurrentPage() => ((NavigationPage)app.MainPage).CurrentPage;

        /// <summary>
        /// The visible elements of a page in order: an element shows when it and its parents do.
        /// </summary>
        public static IEnumerable<Element> Walk(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                yield return child;
                foreach (var inner in Walk(child))
                    yield return inner;
            }
        }

        static void Show()
        {
            var page = CurrentPage();
            controls.Clear();
            Console.WriteLine();
            Console.WriteLine("== " + page.Title + " ==");
            foreach (var element in Walk(page))
            {
                var shown = Describe(element);
                if (shown != null)
                    Console.WriteLine("  " + shown);
            }
            var clipboard = Clipboard.GetTextAsync().Result;
            if (!string.IsNullOrEmpty(clipboard))
                Console.WriteLine("Clipboard: " + clipboard.Replace("\n", " | "));
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case AdMobView banner:
                    return "[ad banner, height " + banner.HeightRequest + "]";
                case Label label when label.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    return Numbered(label, "link: " + label.Text);
                case Label label when !string.IsNullOrEmpty(label.Text):
                    return label.Text.Replace("\n", " ");
                case Entry entry:
                    return Numbered(entry, "entry (" + entry.Placeholder + "): " + entry.Text);
                case Button button:
                    return Numbered(button, "button: " + button.Text);
                case ImageButton imageButton:
                    var file = (imageButton.Source as FileImageSource)?.File;
                    return Numbered(imageButton, "image button: " + file + (imageButton.Opacity < 1 ? " (dimmed)" : ""));
                case Picker picker:
                    var items = string.Join(", ", picker.Items);
                    return Numbered(picker, "picker" + (picker.IsEnabled ? "" : " (off)") + ": " + picker.SelectedItem + " [" + items + "]");
            }
            return null;
        }

        static string Numbered(Element control, string text)
        {
            controls.Add(control);
            return "[" + controls.Count + "] " + text;
        }
    }

    /// <summary>
    /// What a platform gives Xamarin.Forms, as far as the app's pages need it without a screen.
    /// </summary>
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// Runs the action at once on the calling thread, where an Android platform posts it to the
        /// UI thread to run later; with IsInvokeRequired false as well, code that hands work to the
        /// main thread finishes before the call returns here.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new InstantTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Gives one fixed size per NamedSize and ignores targetElementType and useOldSizes, where
        /// a platform can vary the size by both.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        /// <summary>
        /// Throws, so Device.StartTimer fails in this program, where a platform calls the callback
        /// every interval until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }

    /// <summary>
    /// Animations get no frames: nothing is drawn here.
    /// </summary>
    class InstantTicker : Ticker
    {
        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Gives an empty dictionary, where a platform fills it with its system styles, so lookups
        /// of the Device.Styles keys find nothing here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
