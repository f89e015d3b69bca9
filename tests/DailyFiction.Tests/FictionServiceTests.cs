using System.Linq;
using System.Threading.Tasks;
using DailyFictionLibrary;
using Xunit;

namespace DailyFiction.Tests
{
    public class FictionServiceTests
    {
        [Fact]
        public async Task StoriesAreReadFromTheirHeadersAndPages()
        {
            var stories = await new FictionService().GetFictionItems();

            // The header of another class is ignored; the last title loses its tabs, newlines and entity.
            Assert.Equal(new[] { "The Lighthouse", "Snow", "Salt & Pepper" }, stories.Select(s => s.Title));
            Assert.Equal("<hr><p>Ada Reyes writes from a coastal town.</p>", stories[0].AuthorInfo);
            // With no <hr> the whole body is the story and there are no author notes.
            Assert.Equal("<div><h1>Snow</h1><p>Snow fell on the quiet street.</p><p>By morning the town was white.</p></div>", stories[1].Story);
            Assert.Null(stories[1].AuthorInfo);
        }

        [Fact]
        public async Task GetFictionReturnsTheFirstStoryComplete()
        {
            var story = await new FictionService().GetFiction();

            Assert.Equal(Site.Url + "the-lighthouse.html", story.Url);
            Assert.Equal("December 12, 2026", story.Date);
            Assert.StartsWith("<div><h1>The Lighthouse</h1><p>The keeper", story.Story);
            Assert.Equal("Ada Reyes writes from a coastal town.", story.PlainAuthorInfo);
        }
    }
}
