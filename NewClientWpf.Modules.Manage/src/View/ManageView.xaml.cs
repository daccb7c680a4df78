/*
 * Hosts a WinForms web control inside a WPF view and opens pages through the browser manager. The
 * host stays hidden behind a busy indicator until the manager reports that this control's handle
 * has finished loading. Each URL the manager reports also decides whether the embedded back button
 * shows.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using NewClientWpf.Controls.BusyIndicator;
using NewClientWpf.Modules.Manage.ViewModel;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Manage.View
{
    /// <summary>
    /// ManageView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class ManageView : UserControl
    {
        [Import]
        private CefWebBrowserManager _cefWebBrowserManager = null;

        [Import]
        public ManageViewModel Vm
        {
            set
            {
                DataContext = value;
            }
        }

        public Action OnOpenUrl;
        public string WebUrl { get; set; }
        public string IpPort { get; set; }

        private int loadedCount = 1;
        /// <summary>
        /// Field imports are filled only after construction, so a manager is created here so that
        /// one exists in the meantime.
        /// </summary>
        public ManageView()
        {
            InitializeComponent();
            if (_cefWebBrowserManager == null)
            {
                _cefWebBrowserManager = new CefWebBrowserManager();
            }
            this.SizeChanged += ManageView_SizeChanged;
            this.Loaded += ManageView_Loaded;
            webCtr.OnBack += this.OnBack;
        }

        private void ManageView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the host and the browser the same size as the grid, with sizes rounded to
            // whole pixels.
            winHost.Height = webCtr.Height = Convert.ToInt32(gd.ActualHeight);
            winHost.Width = webCtr.Width = Convert.ToInt32(gd.ActualWidth);
        }

        private void ManageView_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Only the second Loaded event opens WebUrl. The count starts at 1, so the first load
            // raises it to 2, the second opens the page and raises it to 3, and later loads do
            // nothing.
            if (loadedCount==2)
            {
                OnOpenUrl?.Invoke();
                OpenUrl(WebUrl, true);
            }
            loadedCount++;
        }
        void SetBtnVisual(string url)
        {
           // The button is hidden for an empty URL or one containing either marker, such as the
           // shortcuts page that OnBack opens.
           bool isHideBtn= url.Contains("shortcutsOperation")||url.Contains("bigData1");
           if (url == string.Empty)
           {
               isHideBtn = true;
           }
           webCtr.SetBtnHide(isHideBtn);
        }
        public void OpenUrlRepeat(string url)
        {
            this.winHost.Visibility = Visibility.Hidden;
            loadingCtr.IsBusy = true;
            var handle=webCtr.Handle;
                _cefWebBrowserManager.OnLoadFinish += (x) => { if (x == handle) OnFinish(true); };

            _cefWebBrowserManager.OnLoadUrl -= SetBtnVisual;
            _cefWebBrowserManager.OnLoadUrl += SetBtnVisual;
            _cefWebBrowserManager.OpenUrlRepeat(webCtr, url);
        }
        public void OpenUrl(string url, bool hideWin = true)
        {
            if (hideWin)
            {
                this.winHost.Visibility = Visibility.Hidden;
                loadingCtr.IsBusy = true;
            }
            // The handle is captured so that finish events from other browsers are ignored.
            // Removing SetBtnVisual before adding it keeps a single subscription to it.
            var handle = webCtr.Handle;
            _cefWebBrowserManager.OnLoadFinish += (x) => { if (x == handle) OnFinish(true); };
            _cefWebBrowserManager.OnLoadUrl -= SetBtnVisual;
            _cefWebBrowserManager.OnLoadUrl += SetBtnVisual;
            _cefWebBrowserManager.OpenUrlRepeat(webCtr, url);
        }
        void OnFinish(bool isFinish)
        {
            if (isFinish)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { loadingCtr.IsBusy = false; this.winHost.Visibility = Visibility.Visible; });
            }
        }
        void OnBack()
        {
            // Acts only once a start page is set, and keeps the current page visible while the
            // shortcuts page loads.
            if (!string.IsNullOrEmpty(WebUrl))
                OpenUrl(IpPort + "index.html#/shortcutsOperation", false);

        }
    }
}
