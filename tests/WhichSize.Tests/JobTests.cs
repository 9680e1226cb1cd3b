/*
 * Runs each of the app's jobs from a fresh AppDriver. The tests open each tile's page by its image
 * and by the label under it, go back to the menu, and open the help page. They then check the
 * discounted price, the shoe and dress size rows with their clipboard copies, and the help page's
 * two browser addresses.
 */
using System;
using System.IO;
using System.Linq;
using WhichSize.Views;
using Xamarin.Forms;
using Xunit;

namespace WhichSize.Tests
{
    /// <summary>
    /// One test a job, from the start through the main menu's own tiles.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void MainMenuTilesOpenTheirPagesAndBackReturns()
        {
            var phone = new AppDriver();
            var tiles = new[] { "discounted.png", "shoes.png", "dress.png" };
            // Pages match the tiles by index, and i also picks the i-th tappable label on the
            // menu.
            var pages = new[] { typeof(DiscountedNumber), typeof(ShoesSizeConverter), typeof(DressSizeConverter) };
            for (int i = 0; i < tiles.Length; i++)
            {
                phone.Tap(tiles[i]);
                Assert.IsType(pages[i], phone.Page);
                phone.Back();
                // Back must return to the menu before the label is found, because Shown only walks
                // the current page.
                Assert.IsType<MainMenu>(phone.Page);

                // The label under the image opens the same page.
                var label = phone.Shown<Label>().Where(shown => shown.GestureRecognizers.Any()).ElementAt(i);
                ((TapGestureRecognizer)label.GestureRecognizers.Single()).SendTapped(label);
                Assert.IsType(pages[i], phone.Page);
                phone.Back();
            }
            phone.Click("Help");
            Assert.IsType<AboutPage>(phone.Page);
            phone.Back();
            Assert.IsType<MainMenu>(phone.Page);
        }

        [Fact]
        public void DiscountedPriceShowsThePriceAndTheSavingAndCopiesThePrice()
        {
            var phone = AppDriver.Open("discounted.png");
            phone.Type(0, "200");
            phone.Type(1, "15");
            // The header shows both inputs with two decimals.
            Assert.Equal(new[] { "200.00\ndiscounted by\n15.00 % =" }, phone.Results);
            Assert.Contains("170.00", phone.Texts);
            // 200 × (1 − 0.15) = 170.00, and 200 − 170 = 30.00 saved.
            Assert.Contains("With a saving of 30.00", phone.Texts);
            // Only the price goes to the clipboard, not the header or the saving.
            Assert.Equal("170.00", AppDriver.Clipboard);
        }

        [Fact]
        public void ShoeSizesShowTheNineScalesOfTheRowAndCopyThem()
        {
            var phone = AppDriver.Open("shoes.png");
            phone.Tap("man.png");
            // The country picker comes first, then the size picker, whose list depends on the
            // country.
            phone.Pick(0, "Euro");
            phone.Pick(1, "42");
            var expected = new[]
            {
                "cm / inches\n26 / 10¼", "Us/Canada\n10", "Uk\n7½", "Euro\n42", "Australia/Nz\n8½",
                "Japan\n26", "China\n42", "Mexico\n7", "Korea\n260"
            };
            // A man's Euro 42 gives these nine labels in page order, from cm / inches down to
            // Korea.
            Assert.Equal(expected, phone.Results);
            // The clipboard holds the same scale and size labels, one per line, in the same order.
            Assert.Equal(string.Join("\n", expected), AppDriver.Clipboard);
        }

        [Fact]
        public void DressSizesShowTheFiveScalesOfTheRowAndCopyThem()
        {
            var phone = AppDriver.Open("dress.png");
            phone.Tap("woman.png");
            phone.Pick(0, "UK");
            phone.Pick(1, "10");
            // A woman's UK 10 gives five scales, from the International letter size to Italy.
            var expected = new[] { "International\nM", "Uk\n10", "Euro\n38", "US\n8", "Italy\n44" };
            Assert.Equal(expected, phone.Results);
            Assert.Equal(string.Join("\n", expected), AppDriver.Clipboard);
        }

        [Fact]
        public void HelpOpensTheWebSiteAndTheStorePage()
        {
            var phone = new AppDriver();
            phone.Click("Help");
            var output = new StringWriter();
            var console = Console.Out;
            // The browser in this program writes each address to Console.Out, so the output is
            // captured here to be read.
            Console.SetOut(output);
            try
            {
                phone.Click("Visit us");
                phone.Click("Review us");
            }
            finally
            {
                // Restored in finally so that an exception from a click does not leave later tests
                // writing into the StringWriter.
                Console.SetOut(console);
            }
            // CRLF is turned into LF so that the check holds whatever line ending the platform
            // writes.
            Assert.Equal(
                "Browser: http://www.studio.example\n" +
                "Browser: https://play.google.com/store/apps/details?id=com.example.whichsize\n",
                output.ToString().Replace("\r\n", "\n"));
        }
    }
}
