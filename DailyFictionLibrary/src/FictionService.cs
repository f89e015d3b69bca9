/*
 * Scrapes stories from the configured website. GetFictionItemList downloads the front page and
 * builds one FictionItem per entry header, setting its URL, title and date. CompleteFictionItem
 * then downloads that item's own page and fills Story and AuthorInfo. GetFiction completes only
 * the first header, while GetFictionItems completes every header in turn. All requests share the
 * one HttpClient built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HtmlAgilityPack;
using System.Linq;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace DailyFictionLibrary
{
    public class FictionService
    {
        private HttpClient _httpClient;

        public FictionService()
        {
            // Create a new HttpClientHandler.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            // The proxy is cleared and disabled so that requests go straight to the site.
            httpClientHandler.Proxy = null;
            httpClientHandler.UseProxy = false;
            if (httpClientHandler.SupportsAutomaticDecompression)
            {
                // The handler decodes compressed responses only where the platform supports it.
                httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }

            //Assign the HttpClientHandler to your HttpClient Object.
            _httpClient = new HttpClient(httpClientHandler);
        }
        private async Task<string> DownloadStringAsync(string url)
        {
            // GetStringAsync throws on a failed status or a network error, and nothing in this
            // class catches it. MainViewModel.Refresh catches it.
            return await _httpClient.GetStringAsync(url);
        }

        private async Task<ObservableCollection<FictionItem>> GetFictionItemList()
        {
            ObservableCollection<FictionItem> myFictionItems = new ObservableCollection<FictionItem>();

            var html = await DownloadStringAsync(AppConstants.WEBSITE_URL);
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);
            // Each story on the front page is a header whose class attribute contains
            // "entry-header". This is a substring test, so longer class values that include it
            // also match.
            var headerList = htmlDocument.DocumentNode.Descendants("header").Where(d =>
                d.Attributes.Contains("class")
            && d.Attributes["class"].Value.Contains("entry-header")).ToList();
            foreach (var header in headerList)
            {
                FictionItem item = new FictionItem();
                // Expects the layouts h2 > a[href] and div > span > a > time[datetime]. If any of
                // these elements is missing, Element returns null, the loop throws, and the whole
                // list is lost.
                item.Url = header.Element("h2").Element("a").Attributes["href"].Value;
                var timeElement = header.Element("div").Element("span").Element("a").Element("time");
                string dateString = timeElement.Attributes["datetime"].Value;
                item.DateTimeValue = DateTime.Parse(dateString);
                item.Title = header.Element("h2").Element("a").InnerText;
                // Only tabs and newlines are trimmed, not spaces, and then entities such as &amp;
                // are decoded.
                item.Title = item.Title.Trim(new char[] { '\t', '\n' });
                item.Title = HtmlEntity.DeEntitize(item.Title);

                myFictionItems.Add(item);
            }
            return myFictionItems;
        }
        private async Task<FictionItem> CompleteFictionItem(FictionItem f)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            var response = await DownloadStringAsync(f.Url);
            doc.LoadHtml(response);
            // The first "post-" plus digits in the raw HTML, for example "post-123", is used as
            // the id of the element that holds the story.
            var post_name = Regex.Match(response, @"post-\d+").Value;

            var postDivs = doc.GetElementbyId(post_name).Elements("div").ToList();
            // Only the first child div of that element is used.
            var firstDiv = postDivs[0].InnerHtml;
            var story = "<div><h1>" + f.Title + "</h1>";
            var storyBody = firstDiv;
            try
            {
                // Text before the first <hr> becomes the story, and the text from that <hr> up to
                // the last <hr> becomes AuthorInfo. For example, "A<hr>B<hr>" gives the story "A"
                // and the AuthorInfo "<hr>B". With no <hr>, IndexOf returns -1 and Remove throws,
                // so the whole div is kept as the story and AuthorInfo is left unset.
                var loc = firstDiv.IndexOf("<hr>");
                storyBody = firstDiv.Remove(loc);
                f.AuthorInfo = firstDiv.Substring(loc);
                f.AuthorInfo = f.AuthorInfo.Remove(f.AuthorInfo.LastIndexOf("<hr>"));
            }
            catch (Exception)
            {

            }
            story += storyBody;
            story += "</div>";
            f.Story = story;
            return f;
        }

        public async Task<FictionItem> GetFiction()
        {
            var headers = await GetFictionItemList();
            // An empty header list makes this index throw ArgumentOutOfRangeException.
            return await CompleteFictionItem(headers[0]);
        }
        private async Task<ObservableCollection<FictionItem>> GetFictionItemHeaders()
        {
            return await GetFictionItemList();
        }
        public async Task<ObservableCollection<FictionItem>> GetFictionItems()
        {
            var headers = await GetFictionItemHeaders();
            ObservableCollection<FictionItem> myCompleteFictionItems = new ObservableCollection<FictionItem>();
            foreach (var fiction in headers)
            {
                // Pages are fetched one after another. One failing page aborts the whole call, and
                // the items already completed are lost.
                myCompleteFictionItems.Add(await CompleteFictionItem(fiction));
            }
            return myCompleteFictionItems;
        }
    }
}
