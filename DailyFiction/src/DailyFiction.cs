/*
 * Sets up the app shell: a navigation stack rooted at MainPage, one lazily created view-model
 * locator shared by pages, and a refresh of its Main view model at launch and on resume.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyFiction
{
    public partial class App : Application
    {
        public App ()
        {
            this.InitializeComponent ();
			this.MainPage = new NavigationPage(new MainPage());
        }
		
        protected override void OnStart ()
        {
			_locator.Main.RefreshCommand.Execute(null);
        }

        protected override void OnSleep ()
        {
        }

        protected override void OnResume ()
        {
			// Repeats the launch refresh each time the app returns from sleep.
			_locator.Main.RefreshCommand.Execute(null);
        }
		
		private static DailyFictionLibrary.ViewModelLocator _locator;
		/// <summary>
		/// Creates the locator on first read and returns that instance afterwards.
		/// </summary>
		public static DailyFictionLibrary.ViewModelLocator Locator =>
			_locator ?? (_locator = new DailyFictionLibrary.ViewModelLocator());
    }
}

namespace DailyFiction
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthorPage : ContentPage
    {
        public AuthorPage()
        {
            InitializeComponent();
			// Shares the Main view model that the app refreshes.
			BindingContext = App.Locator.Main;
			Title = "About the Author";
        }
    }
}
