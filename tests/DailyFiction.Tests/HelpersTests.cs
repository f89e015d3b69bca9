/*
 * Checks Helpers.GetPlainTextFromHtml. Tags and entities are dropped, and a space is added after
 * periods, commas, semicolons, colons and closing quotes that run straight into the next word,
 * without doubling spaces that are already there. Null and empty input both give an empty string.
 */
using DailyFictionLibrary;
using Xunit;

namespace DailyFiction.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void PlainTextSpacesOutJoinedPunctuation()
        {
            var html = "<p>It ended.Then,at last;she said:“Go.”Now &amp; then. Done, ok: yes; no.</p>";
            Assert.Equal("It ended. Then, at last; she said: “Go.” Now & then. Done, ok: yes; no.",
                Helpers.GetPlainTextFromHtml(html));
        }

        [Fact]
        public void PlainTextOfNothingIsEmpty()
        {
            Assert.Equal("", Helpers.GetPlainTextFromHtml(null));
            Assert.Equal("", Helpers.GetPlainTextFromHtml(""));
        }
    }
}
