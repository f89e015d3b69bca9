/*
 * Holds app-wide settings that the library reads directly through the class: theme colours,
 * display and sharing text, the website that stories are scraped from, and the advertising
 * identifiers for each platform.
 */
namespace DailyFictionLibrary
{
    public class AppConstants
    {
        public static readonly string PrimaryColor = "#2671B2";
        public static readonly string SecondaryColor = "#f4e500";
        public const string FLURRY_KEY = "";

        public const string DEVELOPER_NAME = "Jordan Pike";
        public const string SUPPORT_EMAIL = "support@contoso.example";
        public const string APP_NAME = "Daily Fiction";

        public const string DEEP_LINK = "http://windowsphone.com/s?appid=00000000-0000-0000-0000-000000000000";

        public const string SHARE_SUBJECT = "Message Subject";
        public const string SHARE_BODY = "Message Body";

        // Used to download stories; DAILYFICTION_WEBSITE_URL points the app at another site.
        public static readonly string WEBSITE_URL = System.Environment.GetEnvironmentVariable("DAILYFICTION_WEBSITE_URL") ?? "https://everydayfiction.com/";

        /// <summary>
        /// These bytes are the decimal form of PrimaryColor: 0x26 = 38, 0x71 = 113 and 0xB2 = 178.
        /// Changing the colour means changing both the string and the bytes.
        /// </summary>
        public const byte PrimaryColorR = 38;
        public const byte PrimaryColorG = 113;
        public const byte PrimaryColorB = 178;

        public const string ADVERTISING_UWP_APP_ID = "YOUR_UWP_APP_ID";

        public const string ADVERTISING_UWP_AD_ID = "YOUR_UWP_AD_ID";

        public const string ADVERTISING_UWP_PC_TABLET_AD_ID = "YOUR_UWP_AD_ID";

		public const string ADVERTISING_IOS_APP_ID = "YOUR_IOS_APP_ID";
		public const string ADVERTISING_IOS_AD_ID = "YOUR_IOS_AD_ID";

		public const string ADVERTISING_ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";
		public const string ADVERTISING_ANDROID_AD_ID = "YOUR_ANDROID_AD_ID";
	}
}
