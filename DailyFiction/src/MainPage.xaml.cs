using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyFiction
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

            // Creates the shared locator that App.OnStart refreshes through.
            BindingContext = App.Locator.Main;
            Title = DailyFictionLibrary.AppConstants.APP_NAME;
        }

        private async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list has already set SelectedItem, which FictionItemPage shows.
            await this.Navigation.PushAsync(new FictionItemPage());
        }
    }
}
