using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using CommonServiceLocator;
using Microsoft.Win32;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// Shows a picture, recording or video by its URL and saves it to a file on export. The shell
    /// reuses one window while it is open and is told through CloseImageViewEvent when it closes.
    /// </summary>
    public partial class MediaView : Window
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public MediaView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseMediaViewEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            DataContextChanged += MediaView_DataContextChanged;
            Closed += MediaView_Closed;
        }

        private MediaViewModel Vm => DataContext as MediaViewModel;

        private void MediaView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = Vm;
            if (vm == null || string.IsNullOrEmpty(vm.UrlSource))
            {
                return;
            }
            var isPicture = vm.MediaType == MediaType.Picture || vm.MediaType == MediaType.Image;
            picture.Source = isPicture ? new BitmapImage(new Uri(vm.UrlSource, UriKind.RelativeOrAbsolute)) : null;
            player.Source = isPicture ? null : new Uri(vm.UrlSource, UriKind.RelativeOrAbsolute);
            exportBtn.Visibility = vm.ShowExport ? Visibility.Visible : Visibility.Collapsed;
            handlePanel.Visibility = vm.ShowHandleButton ? Visibility.Visible : Visibility.Collapsed;
        }

        private void MediaView_Closed(object sender, EventArgs e)
        {
            player.Close();
            _eventAggregator.GetEvent<CloseMediaViewEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<CloseImageViewEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Saves the file behind DownLoadUrl (or the shown URL) where the user picks, then calls
        /// the model's success or failure callback.
        /// </summary>
        private void OnExport(object sender, RoutedEventArgs e)
        {
            var vm = Vm;
            if (vm == null)
            {
                return;
            }
            var url = string.IsNullOrEmpty(vm.DownLoadUrl) ? vm.UrlSource : vm.DownLoadUrl;
            var name = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? Path.GetFileName(uri.LocalPath) : Path.GetFileName(url);
            var dialog = new SaveFileDialog { FileName = name };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            var target = dialog.FileName;
            Task.Run(() =>
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(url, target);
                    }
                    Dispatcher.BeginInvoke(new Action(() => vm.SuccessCallback?.Invoke()));
                }
                catch (Exception)
                {
                    Dispatcher.BeginInvoke(new Action(() => vm.FailedCallback?.Invoke()));
                }
            });
        }

        private void OnHandle(object sender, RoutedEventArgs e)
        {
            var vm = Vm;
            uint.TryParse(recordType.Text, out uint type);
            vm?.HandleCommandCallback?.Invoke(handleWay.Text, vm.DevId, type);
        }

        private void OnPhone(object sender, RoutedEventArgs e)
        {
            Vm?.PhoneCommandCallback?.Invoke();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
