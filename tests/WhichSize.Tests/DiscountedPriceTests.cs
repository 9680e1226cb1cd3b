/*
 * Drives the discounted price page through AppDriver. The tests check which typed text its two
 * entries keep: entry 0 holds the price and entry 1 the percent. They also check when the result
 * header, the price, the saving line and the clipboard copy appear or clear, and that pulling to
 * refresh empties the form.
 */
using Xunit;

namespace WhichSize.Tests
{
    /// <summary>
    /// The discounted price page's rules for what it takes and when it shows a result.
    /// </summary>
    public class DiscountedPriceTests
    {
        [Fact]
        public void TextThatDoesNotParseIsRefusedAndTheEntryKeepsItsValue()
        {
            var phone = AppDriver.Open("discounted.png");
            phone.Type(0, "200");
            phone.Type(0, "20x");
            // The entry still shows the last text that parsed, not the one that was typed.
            Assert.Equal("200", phone.Entry(0).Text);
        }

        [Fact]
        public void PartialInputIsTakenAsTyped()
        {
            var phone = AppDriver.Open("discounted.png");
            // A lone sign in the percent entry is kept, so the user can go on typing it.
            phone.Type(1, "+");
            Assert.Equal("+", phone.Entry(1).Text);
            phone.Type(1, "50");
            foreach (var partial in new[] { "-", ".", "+" })
            {
                phone.Type(0, partial);
                Assert.Equal(partial, phone.Entry(0).Text);
                // A partial price gives no result header, even though the percent is 50.
                Assert.Empty(phone.Results);
            }
            phone.Type(0, "12.");
            // "12." counts as 12; with 50 %, the price is 12 × 0.5 = 6.00.
            Assert.Equal(new[] { "12.00\ndiscounted by\n50.00 % =" }, phone.Results);
            Assert.Contains("6.00", phone.Texts);

            // A comma is taken as the culture's decimal mark.
            phone.Type(0, "12,5");
            Assert.Equal("12.5", phone.Entry(0).Text);
            // 12.5 × 0.5 = 6.25.
            Assert.Contains("6.25", phone.Texts);
        }

        [Fact]
        public void AnEmptyFieldClearsTheResultAndHidesTheSummaryAndAZeroClearsTheResult()
        {
            var phone = AppDriver.Open("discounted.png");
            phone.Type(0, "200");
            phone.Type(1, "15");
            phone.Type(1, "");
            // With 200 and 15, the page showed 170.00; emptying the percent entry takes that away.
            Assert.Empty(phone.Results);
            Assert.DoesNotContain("170.00", phone.Texts);
            Assert.DoesNotContain("Result sent to the clipboard", phone.Texts);
            // Typing 15 had already put 170.00 on the clipboard, so this shows that emptying the
            // entry writes an empty text over it.
            Assert.Equal("", AppDriver.Clipboard);

            phone.Type(1, "15");
            phone.Type(0, "0");
            // A zero price still gives a header, but no saving line and no price label.
            Assert.Equal(new[] { "0.00\ndiscounted by\n15.00 % =" }, phone.Results);
            Assert.DoesNotContain(phone.Texts, text => text.StartsWith("With a saving of"));
            // Here "0.00" means a label of its own; the header holds "0.00" only inside a longer
            // text, which does not match.
            Assert.DoesNotContain("0.00", phone.Texts);
        }

        [Fact]
        public void PullingDownEmptiesBothEntries()
        {
            var phone = AppDriver.Open("discounted.png");
            phone.Type(0, "200");
            phone.Type(1, "15");
            // Sets IsRefreshing on the page's one RefreshView, which is the same as the user
            // pulling down.
            phone.Pull();
            Assert.Equal("", phone.Entry(0).Text);
            Assert.Equal("", phone.Entry(1).Text);
            Assert.Empty(phone.Results);
            Assert.DoesNotContain("170.00", phone.Texts);
        }
    }
}
