/*
 * Shows one story from the shared main view model in a web view, with toolbar actions for the
 * author, speech and sharing, and sizes an ad control on UWP. The constructor binds the page to
 * the locator's main view model and then builds the toolbar and ad settings. Each time the page
 * appears, it reloads the web view from the view model's selected item, so that item must be set
 * before this page is shown. The Author button pushes a separate page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyFiction
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FictionItemPage : ContentPage
    {
        private DailyFictionLibrary.ViewModels.MainViewModel _viewModel;

        public FictionItemPage()
        {
            InitializeComponent();

            // The page shares the locator's main view model rather than creating its own, so its
            // selected item and commands reflect state set elsewhere.
            _viewModel = App.Locator.Main;
            BindingContext = _viewModel;

            // NOTE: So that the back button shows when we go to the FictionItemPage
            Title = "Daily Fiction";
            // With a one-space back title, pages pushed from here show a blank back label instead
            // of this page's title.
            NavigationPage.SetBackButtonTitle(this, " ");

            SetupToolbar();
            SetupAds();
        }

        private void SetupToolbar()
        {
            var author = new ToolbarItem();
            author.Text = "Author";
            author.Icon = "author.png";
            author.Clicked += AuthorItem_Clicked;

            var speak = new ToolbarItem();
            speak.Text = "Speak";
            speak.Icon = "speak.png";
            // Speak, Stop and Share run view model commands directly; only Author uses a click
            // handler, because it navigates from this page.
            speak.Command = _viewModel.SpeakCommand;

            var stop = new ToolbarItem();
            stop.Text = "Stop";
            stop.Icon = "stop.png";
            stop.Command = _viewModel.StopSpeakingCommand;

            var share = new ToolbarItem();
            share.Text = "Share";
            share.Icon = "share.png";
            share.Command = _viewModel.ShareCommand;

            this.ToolbarItems.Add(author);
            this.ToolbarItems.Add(speak);
            this.ToolbarItems.Add(stop);
            this.ToolbarItems.Add(share);
        }

        private void SetupAds()
        {
            var currentPlatform = Device.RuntimePlatform;
            var currentIdiom = Device.Idiom;

            // Ads are configured only on UWP; elsewhere adUnit keeps its XAML settings. Phones get
            // a 300x50 banner and desktops or tablets 728x90, while other idioms are left
            // unchanged.
            if (currentPlatform.Equals("UWP"))
            {
                if (currentIdiom == TargetIdiom.Phone)
                {
                    adUnit.ApplicationId = "YOUR_UWP_APPLICATION_ID";
                    adUnit.AdUnitId = "YOUR_UWP_AD_UNIT_ID";

                    adUnit.HeightRequest = 50;
                    adUnit.WidthRequest = 300;
                }
                else
                {
                    if (currentIdiom == TargetIdiom.Desktop || currentIdiom == TargetIdiom.Tablet)
                    {
                        adUnit.ApplicationId = "YOUR_UWP_APPLICATION_ID";
                        adUnit.AdUnitId = "YOUR_UWP_AD_UNIT_ID";

                        adUnit.HeightRequest = 90;
                        adUnit.WidthRequest = 728;
                    }
                }
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // This runs on every appearance, including the return from the author page, so the
            // HTML is rebuilt from whichever item is selected at that moment.
            webView.Source = new HtmlWebViewSource
            {
                Html = App.Locator.Main.SelectedItem.Story
            };
        }

        private async void AuthorItem_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new AuthorPage());
        }
    }
}
