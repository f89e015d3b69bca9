/*
 * Models one story: FictionService fills the raw HTML fields, and the computed read-only
 * properties give the formatted date and the markup-free text.
 */
using System;

namespace DailyFictionLibrary
{
    public class FictionItem
    {
        public string Date { get { return DateTimeValue.ToString("MMMM dd, yyyy"); } }
        public DateTime DateTimeValue { get; set; }
        public string AuthorInfo { get; set; }
        public string Url { get; set; }
        public string Story { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Both plain properties parse the HTML again on every read, and a null source yields an
        /// empty string.
        /// </summary>
        public string PlainAuthorInfo { get { return Helpers.GetPlainTextFromHtml(AuthorInfo); } }
        public string PlainStory { get { return Helpers.GetPlainTextFromHtml(Story); } }
    }
}
