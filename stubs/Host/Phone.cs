// Stand-in for the phone: creates the real App on the platform stand-in, delivers taps, toolbar
// presses, navigation and lifecycle calls as a phone does, and shows the current page as text.
using System;
using System.Linq;
using System.Text;
using System.Threading;
using DailyFiction;
using DailyFiction.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Phone
    {
        private readonly App _app;
        private Page _shown;

        public Phone()
        {
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            _app = new App();
            Application.Current = _app;
            _app.SendStart();
        }

        private NavigationPage Navigation => (NavigationPage)_app.MainPage;
        public Page CurrentPage => Navigation.CurrentPage;

        /// <summary>Runs one command line and returns the page shown after it.</summary>
        public string Do(string command)
        {
            var words = command.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tap":
                    Find<ListView>(CurrentPage).NotifyRowTapped(int.Parse(argument));
                    break;
                case "press":
                    var item = CurrentPage.ToolbarItems.FirstOrDefault(t => t.Text == argument);
                    if (item == null || !item.IsEnabled)
                        return "no enabled toolbar item " + argument + "\n";
                    ((IMenuItemController)item).Activate();
                    break;
                case "back":
                    Navigation.PopAsync().Wait();
                    break;
                case "refresh":
                    Find<ListView>(CurrentPage).BeginRefresh();
                    break;
                case "sleep":
                    _app.SendSleep();
                    break;
                case "resume":
                    _app.SendResume();
                    break;
                case "show":
                    break;
                default:
                    return "commands: tap N, press NAME, back, refresh, sleep, resume, show\n";
            }
            // Lets work that the command set off on other threads, such as cancelled speech
            // restoring the toolbar, finish before the screen is drawn.
            Thread.Sleep(200);
            return Show();
        }

        /// <summary>Waits while the list refreshes, lets a newly current page appear, and prints it.</summary>
        public string Show()
        {
            var list = Find<ListView>(Navigation.RootPage);
            // Waits at most 300 × 100 ms, about 30 seconds. A device waits for nothing and redraws
            // as IsRefreshing changes.
            for (var waited = 0; list.IsRefreshing && waited < 300; waited++)
                Thread.Sleep(100);
            // Appearing and Disappearing fire here only when Show runs and the current page has
            // changed. On a device, the platform renderer raises them itself as pages come on
            // screen.
            if (CurrentPage != _shown)
            {
                _shown?.SendDisappearing();
                _shown = CurrentPage;
                _shown.SendAppearing();
            }
            var text = new StringBuilder("== " + _shown.Title + "\n");
            Print(_shown, text);
            foreach (var item in _shown.ToolbarItems)
                text.Append("[" + item.Text + (item.IsEnabled ? "] " : " (disabled)] "));
            return text.Append('\n').ToString();
        }

        private static void Print(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    text.Append(label.Text + "\n");
                    break;
                case ListView list:
                    var row = 0;
                    foreach (TextCell cell in list.TemplatedItems)
                        text.Append(row++ + ": " + cell.Text + " | " + cell.Detail + "\n");
                    break;
                case WebView web:
                    text.Append((web.Source as HtmlWebViewSource)?.Html + "\n");
                    break;
                case XPlatformAdView ad:
                    text.Append("ad: " + ad.AdUnitId + "\n");
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Print(child, text);
        }

        private static T Find<T>(Element element) where T : Element =>
            element as T ?? ((IElementController)element).LogicalChildren.Select(Find<T>).FirstOrDefault(found => found != null);
    }
}
