/*
 * Drives the main screen. Refresh loads every story through FictionService into Stories, and the
 * speak, stop and share commands act on SelectedItem. A private flag controls whether each command
 * is enabled, and every change to a flag is followed by RaiseCanExecuteChanged so that bound
 * controls update. StopSpeaking cancels the source that Speak creates. The speech and sharing
 * services come from their plugins only when the platform supports them.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using Plugin.TextToSpeech;
using Plugin.Share.Abstractions;
using Plugin.TextToSpeech.Abstractions;
using Plugin.Share;
using System.Threading;

namespace DailyFictionLibrary.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        ObservableCollection<FictionItem> _stories;
        FictionService _fictionService;
        FictionItem _selectedItem;
        string _appSubTitle;
        private bool _isBusy;
        private ITextToSpeech _textToSpeech;
        private bool _canLoadSite;
        private IShare _dataSharer;
        private bool _canSpeak;
        private bool _canStopSpeaking;
        private bool _canShare;
        private bool _adIsVisible;
        private CancellationTokenSource _speechCancellationTokenSource;

        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
            _fictionService = new FictionService();
            _isBusy = false;
            _adIsVisible = true;
            _canLoadSite = true;
            // On platforms without support, these service fields stay null.
            if (CrossTextToSpeech.IsSupported)
            {
                _textToSpeech = CrossTextToSpeech.Current;
            }
            if (CrossShare.IsSupported)
            {
                _dataSharer = CrossShare.Current;
            }
            // Speaking, stopping and sharing start disabled, and a successful Refresh enables
            // them.
            _canSpeak = false;
            _canStopSpeaking = false;
            _canShare = false;
            SpeakCommand = new RelayCommand(async () => await Speak(), () => _canSpeak, false);
            StopSpeakingCommand = new RelayCommand(StopSpeaking, () => _canStopSpeaking, false);
            ShareCommand = new RelayCommand(Share, () => _canShare, false);
            RefreshCommand = new RelayCommand(async () => await Refresh(), () => _canLoadSite);
            AppSubTitle = string.Empty;
            Stories = new ObservableCollection<FictionItem>();
        }
        public async Task Refresh()
        {
            try
            {
                IsBusy = true;
                _canSpeak = false;
                SpeakCommand.RaiseCanExecuteChanged();
                // The long-wait message appears only on the first load or when the first story is
                // more than 24 hours old. For example, a story dated 30 hours earlier gives 30 >
                // 24 and shows it.
                if (Stories.Count == 0 || DateTime.Now.Subtract(Stories[0].DateTimeValue).TotalHours > 24)
                {
                    AppSubTitle = "Refreshing short fiction. Please be patient, it can take up to 30 seconds.";
                }
                // Stories is replaced with a new collection instead of being refilled, so bindings
                // see a single property change.
                Stories = await _fictionService.GetFictionItems();
                _canSpeak = Stories.Count > 0;
                SpeakCommand.RaiseCanExecuteChanged();
                _canShare = Stories.Count > 0;
                ShareCommand.RaiseCanExecuteChanged();
                AppSubTitle = "stories";
                IsBusy = false;
            }
            catch (System.Exception ex)
            {
                // Because speaking was disabled before the download, it stays disabled until a
                // later Refresh succeeds.
                ProcessException(ex);
            }
        }
        private void ProcessException(Exception ex)
        {
            AppSubTitle = "Can't download today's fiction.  Please verify that you have an internet connection.  If you do have an internet connection and the app is still not working, please don't leave a negative review.  Email support, and we'll check things out.";
            IsBusy = false;
            _canLoadSite = true;
        }
        public RelayCommand SpeakCommand { get; private set; }
        public RelayCommand StopSpeakingCommand { get; private set; }
        public RelayCommand ShareCommand { get; private set; }
        public RelayCommand RefreshCommand { get; private set; }
        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsBusy { get => _isBusy; set => Set(() => IsBusy, ref _isBusy, value); }
        public bool AdIsVisible { get => _adIsVisible; set => Set(() => AdIsVisible, ref _adIsVisible, value); }
        public ObservableCollection<FictionItem> Stories { get => _stories; private set => Set(() => Stories, ref _stories, value); }
        public FictionItem SelectedItem { get => _selectedItem; set => Set(() => SelectedItem, ref _selectedItem, value); }
        public void ShowMessage(object obj)
        {

        }
        public string AppSubTitle { get => _appSubTitle; private set => Set(() => AppSubTitle, ref _appSubTitle, value); }
        private async Task Speak()
        {
            // The flags change before speech starts, so Speak cannot run twice at once and Stop
            // becomes available.
            _canSpeak = false;
            SpeakCommand.RaiseCanExecuteChanged();
            _canStopSpeaking = true;
            StopSpeakingCommand.RaiseCanExecuteChanged();

            // A new source is made for each call, so Stop cancels only the current speech.
            _speechCancellationTokenSource = new CancellationTokenSource();
            try
            {
                // Any exception is swallowed here, such as one from a null SelectedItem or a
                // missing speech service. The buttons are reset either way.
                await _textToSpeech.Speak(SelectedItem.PlainStory, cancelToken: _speechCancellationTokenSource.Token);
            }
            catch (Exception)
            {

            }
            _canSpeak = true;
            SpeakCommand.RaiseCanExecuteChanged();
            _canStopSpeaking = false;
            StopSpeakingCommand.RaiseCanExecuteChanged();
        }
        private void StopSpeaking()
        {
            // The source is null before the first Speak, but this command stays disabled until
            // then.
            _speechCancellationTokenSource.Cancel();
        }
        private void Share()
        {
            ShareMessage message = new ShareMessage();
            message.Text = SelectedItem.PlainStory;
            message.Title = AppConstants.APP_NAME;
            message.Url = AppConstants.WEBSITE_URL;
            // SelectedItem must be non-null by this point, and nothing is shared when the plain
            // story text is empty.
            if (!string.IsNullOrEmpty(SelectedItem.PlainStory))
            {
                _dataSharer.Share(message);
            }
        }
    }
}
