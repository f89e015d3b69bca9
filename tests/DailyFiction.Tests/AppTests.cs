using System;
using System.IO;
using System.Threading;
using Host;
using Xunit;

namespace DailyFiction.Tests
{
    public class AppTests : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();

        public AppTests() => Console.SetOut(_output);

        public void Dispose() => Console.SetOut(_console);

        /// <summary>
        /// The first story's body exactly as the WebView's Html prints it; the author notes are not
        /// part of it.
        /// </summary>
        private const string Lighthouse = "<div><h1>The Lighthouse</h1><p>The keeper lit the lamp at dusk.</p><p>No ship came that night.</p></div>";

        private static Phone Started()
        {
            var phone = new Phone();
            phone.Show();
            return phone;
        }

        [Fact]
        public void StartListsTheStories()
        {
            var screen = new Phone().Show();
            // Rows print as "index: Title | Detail" under the stories label; the next assert
            // proves there is no fourth row.
            Assert.Contains("\nstories\n0: The Lighthouse | December 12, 2026\n1: Snow | December 11, 2026\n2: Salt & Pepper | December 10, 2026\n", screen);
            Assert.DoesNotContain("3:", screen);
        }

        [Fact]
        public void TapShowsTheStoryWithoutTheAuthorsNotes()
        {
            var screen = Started().Do("tap 0");
            Assert.Contains(Lighthouse, screen);
            Assert.DoesNotContain("Ada Reyes", screen);
        }

        [Fact]
        public void AuthorShowsTheNotesAndBackReturns()
        {
            var phone = Started();
            phone.Do("tap 0");
            // Two backs are needed: the first leaves the author page for the story, the second
            // leaves the story for the list.
            Assert.Contains("== About the Author\nAda Reyes writes from a coastal town.\n", phone.Do("press Author"));
            Assert.Contains(Lighthouse, phone.Do("back"));
            Assert.Contains("0: The Lighthouse", phone.Do("back"));
        }

        [Fact]
        public void SpeakSpeaksTheStoryUntilStopped()
        {
            var phone = Started();
            phone.Do("tap 0");
            Assert.Contains("[Speak (disabled)] [Stop]", phone.Do("press Speak"));
            // Speech runs on another task at 150 ms a word, so this spins for up to 5 s until the
            // opening words have been written.
            Assert.True(SpinWait.SpinUntil(() => _output.ToString().Contains("keeper lit"), 5000));
            Assert.Contains("[Speak] [Stop (disabled)]", phone.Do("press Stop"));
            // Stop cancels the pending delay before the closing sentence is reached, so its last
            // word is never written.
            Assert.DoesNotContain("night", _output.ToString());
        }

        [Fact]
        public void RefreshAndResumeLoadTheListAgain()
        {
            var phone = Started();
            var loads = Site.IndexRequests;
            Assert.Contains("0: The Lighthouse", phone.Do("refresh"));
            phone.Do("sleep");
            Assert.Contains("0: The Lighthouse", phone.Do("resume"));
            // IndexRequests counts only requests for the site's root. Refresh and resume each load
            // the index once, so the count rises by exactly two.
            Assert.Equal(loads + 2, Site.IndexRequests);
        }

        [Fact]
        public void ShareHandsOnTheStoryWithTheAppNameAndSite()
        {
            var phone = Started();
            Assert.Contains("ad: YOUR_ANDROID_AD_UNIT_ID", phone.Do("tap 0"));
            phone.Do("press Share");
            // This compares the whole captured output, so nothing else in this test may write to
            // the console; the lines are title, plain text and address.
            Assert.Equal("Share: Daily Fiction\nThe LighthouseThe keeper lit the lamp at dusk. No ship came that night.\n" + Site.Url + "\n",
                _output.ToString());
        }

        [Fact]
        public void FailedRefreshLeavesTheNoticeAndCanRunAgain()
        {
            // Set before the Phone is built, so the load at start gets 503 answers. The finally
            // resets it because Site is static and later tests share it.
            Site.Down = true;
            var phone = new Phone();
            try
            {
                var screen = phone.Show();
                Assert.Contains("Can't download today's fiction.", screen);
                Assert.DoesNotContain("\nstories\n", screen);
                // The failed load must leave the model idle with its command enabled, or the
                // refresh at the end could not run.
                Assert.False(App.Locator.Main.IsBusy);
                Assert.True(App.Locator.Main.RefreshCommand.CanExecute(null));
            }
            finally
            {
                Site.Down = false;
            }
            Assert.Contains("\nstories\n", phone.Do("refresh"));
        }
    }
}
