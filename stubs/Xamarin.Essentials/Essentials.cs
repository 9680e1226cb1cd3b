// Stand-in for the phone's services (Xamarin.Essentials): off a phone the real package only
// throws, so these keep preferences and the clipboard in memory, describe a phone display and
// write the address the browser would open. Only the members that the app calls are here.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, int> store = new Dictionary<string, int>();

        public static int Get(string key, int defaultValue) =>
            store.TryGetValue(key, out var value) ? value : defaultValue;

        public static void Set(string key, int value) => store[key] = value;
    }

    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double height, double density)
        {
            Height = height;
            Density = density;
        }

        /// <summary>Pixels.</summary>
        public double Height { get; }

        /// <summary>Pixels per device-independent unit.</summary>
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1920, 3);
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("Browser: " + uri);
            return Task.CompletedTask;
        }
    }
}
