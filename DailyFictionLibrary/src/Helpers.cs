/*
 * Converts HTML to plain text for speech, sharing and display, adding a space after punctuation
 * that is joined to the next word.
 */
using System;
using System.Text.RegularExpressions;
using HtmlAgilityPack;


namespace DailyFictionLibrary
{
    public class Helpers
    {
        public static string GetPlainTextFromHtml(string html)
        {
            string htmlText = string.Empty;
            // Null or empty input returns an empty string, not null.
            if (!string.IsNullOrEmpty(html))
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(html);
                htmlText = HtmlEntity.DeEntitize(doc?.DocumentNode?.InnerText);
                // Each pattern inserts a space after a mark that follows a word character and
                // comes before a non-space character. For example, "end.Next" becomes "end. Next".
                htmlText = Regex.Replace(htmlText, @"(?<=\w)\.(?=[^\s”])", ". ");
                htmlText = Regex.Replace(htmlText, @"(?<=\w)\,(?=[^\s”])", ", ");
                htmlText = Regex.Replace(htmlText, @"(?<=\w)\;(?=[^\s])", "; ");
                htmlText = Regex.Replace(htmlText, @"(?<=\w)\:(?=[^\s])", ": ");
                htmlText = Regex.Replace(htmlText, @"”(?=[^\s])", "” ");
            }
            return htmlText;
        }
    }
}
