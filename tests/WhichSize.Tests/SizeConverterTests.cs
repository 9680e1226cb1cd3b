/*
 * Checks the shoe and dress pages through AppDriver. The tests cover how each person's country and
 * size are saved and shown again, what happens when a saved size is past the end of a list, that
 * the kids' shoe list leaves out missing sizes, and how pulling to refresh turns the page off.
 * Preferences is static, so a test that seeds a key resets it.
 */
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WhichSize.Tests
{
    /// <summary>
    /// The shoe and dress pages' rules: what each person remembers, the size lists and the reset.
    /// </summary>
    public class SizeConverterTests
    {
        [Theory]
        [InlineData("shoes.png", "Euro", "42", "UK", "5")]
        [InlineData("dress.png", "Euro", "48", "UK", "10")]
        public void EachPersonsCountryAndSizeAreRememberedOnAnotherVisit(
            string tile, string menCountry, string menSize, string womenCountry, string womenSize)
        {
            var phone = AppDriver.Open(tile);
            phone.Tap("man.png");
            phone.Pick(0, menCountry);
            phone.Pick(1, menSize);
            phone.Tap("woman.png");
            phone.Pick(0, womenCountry);
            phone.Pick(1, womenSize);
            // Going back and tapping the tile again builds a new page, so the picks must come from
            // what was saved.
            phone.Back();

            phone.Tap(tile);
            phone.Tap("man.png");
            Assert.Equal(new[] { menCountry, menSize }, phone.Picked);
            // The Euro result always repeats the picked Euro size, so it shows that the remembered
            // row was loaded.
            Assert.Contains("Euro\n" + menSize, phone.Results);
            phone.Tap("woman.png");
            Assert.Equal(new[] { womenCountry, womenSize }, phone.Picked);
            // The women's country is UK, so its size shows in the Uk result.
            Assert.Contains("Uk\n" + womenSize, phone.Results);
        }

        [Fact]
        public void ShoesTakeTheFirstSizeWhenTheSavedOneIsPastTheEndOfAShorterList()
        {
            var phone = AppDriver.Open("shoes.png");
            phone.Tap("woman.png");
            phone.Pick(0, "Euro");
            phone.Pick(1, "47½");
            phone.Tap("man.png");
            phone.Pick(0, "Euro");
            // 48½ is near the end of the men's Euro list.
            phone.Pick(1, "48½");
            phone.Pick(0, "Mexico");
            // Mexico's list is shorter, so the saved position falls past its end and the first
            // size, 4.5, is taken; its row gives 24.5 cm.
            Assert.Equal(new[] { "Mexico", "4.5" }, phone.Picked);
            Assert.Equal("cm / inches\n24.5 / 9⅝", phone.Results[0]);

            // A size past the end of the men's list stays the women's.
            phone.Tap("woman.png");
            Assert.Equal(new[] { "Euro", "47½" }, phone.Picked);
        }

        [Fact]
        public void DressKeepsTheOldSelectionWhenTheSavedSizeIsPastTheEndOfTheList()
        {
            // Seeds a saved size position that is past the end of the men's dress list before the
            // page reads it.
            Preferences.Set("Mendresssize", 12);
            try
            {
                var phone = AppDriver.Open("dress.png");
                phone.Tap("man.png");
                // No row is chosen, so no result labels show.
                Assert.Empty(phone.Results);
                // The out-of-range value is left in Preferences as it was, not replaced.
                Assert.Equal(12, Preferences.Get("Mendresssize", 0));
            }
            finally
            {
                // Reset because Preferences is static and would carry 12 into later tests.
                Preferences.Set("Mendresssize", 0);
            }
        }

        [Fact]
        public void KidsShoeSizesLeaveOutTheMissingCells()
        {
            var phone = AppDriver.Open("shoes.png");
            phone.Tap("kid.png");
            phone.Pick(0, "China");
            var sizes = phone.Shown<Picker>().Last().Items;
            // Missing cells must not appear as "-" items in the kids' China list.
            Assert.DoesNotContain("-", sizes);
            Assert.Equal(new[] { "115", "125", "130", "140", "150" }, sizes.Take(5));
        }

        [Theory]
        [InlineData("shoes.png", "kid.png")]
        [InlineData("dress.png", "woman.png")]
        public void PullingDownHidesTheResultsDimsThePeopleAndTurnsThePickersOff(string tile, string person)
        {
            var phone = AppDriver.Open(tile);
            phone.Tap(person);
            // Taken before the pull because the pull hides the pickers, and Shown skips elements
            // that are not visible.
            var pickers = phone.Shown<Picker>().ToList();
            Assert.NotEmpty(phone.Results);
            phone.Pull();
            Assert.Empty(phone.Results);
            Assert.Empty(phone.Shown<Picker>());
            Assert.All(pickers, picker => Assert.False(picker.IsEnabled));
            // Every person's image button is dimmed to half opacity.
            Assert.All(phone.Shown<ImageButton>(), button => Assert.Equal(0.5, button.Opacity));
        }
    }
}
