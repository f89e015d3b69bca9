using Xamarin.Forms;

namespace DailyFiction.Abstractions
{
    /// <summary>
    /// The app's cross-platform ad view; on a phone each platform's renderer shows the ad network's
    /// banner for these ids.
    /// </summary>
    public class XPlatformAdView : View
    {
        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
    }
}
