/*
 * Shows one of two views, map or video, in a second window, while the other view stays in the main
 * window's MainContentRegion. It does this by handling AddViewToSecondScreenEvent. The handler is
 * subscribed before Loaded publishes its "video" request, so this window receives its own request.
 * Each request detaches the chosen view from the region, places it in the window's content control
 * and re-activates the other view there. It then publishes the toolbar and full-screen button
 * state, and closing the window releases the subscription.
 */
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using CommonServiceLocator;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// SecondScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SecondScreenWindow : Window
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Kept so the Closed handler can unsubscribe the strongly referenced view-request handler.
        /// </summary>
        private SubscriptionToken _addViewToken;

        public SecondScreenWindow()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

            Subscribe();

            Loaded += SecondScreenWindow_Loaded;
            Closed += (s, e) => _eventAggregator.GetEvent<AddViewToSecondScreenEvent>().Unsubscribe(_addViewToken);
        }

        /// <summary>
        /// Publishing "video" reaches every subscriber, this window included, so the window opens
        /// showing the video view and the main region is left with the map view active.
        /// </summary>
        void SecondScreenWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _eventAggregator.GetEvent<AddViewToSecondScreenEvent>().Publish("video");
            CommonHelper.LogDebug("triggered AddViewToSecondScreenEvent,viewtype(video)");
        }

        void Subscribe()
        {
            CommonHelper.LogDebug("subscribe AddViewToSecondScreenEvent...");
            // A strong reference keeps this handler alive until the window closes and releases its
            // token; it runs on the UI thread because it moves views between regions and sets window content.
            _addViewToken = _eventAggregator.GetEvent<AddViewToSecondScreenEvent>().Subscribe(viewType =>
            {
                CommonHelper.LogDebug("received  AddViewToSecondScreenEvent,viewtype(" + viewType + ")");

                object content = null;

                // Only "map" selects the map view; any other string, null included, takes the
                // video branch.
                if (viewType == "map") //切到地图
                {
                    content = RegionHelper.GetView("MapView");
                    var videoview = RegionHelper.GetView("VideoView");
                    // Removing the view from the region frees it to become this window's content,
                    // since a WPF element can have only one logical parent; the other view is then
                    // activated so it becomes the region's active view.
                    _regionManager.Regions["MainContentRegion"].Activate(content);
                    _regionManager.Regions["MainContentRegion"].Remove(content);
                    _regionManager.Regions["MainContentRegion"].Activate(videoview);

                    // With the map here, the full-screen toolbar item is hidden and the video
                    // view's own full-screen button is shown; the video branch reverses both.
                    _eventAggregator.GetEvent<ShowToolBarEvent>().Publish(new ShowToolBarEventParam { MenuItemIds = new System.Collections.Generic.List<int> { (int)ToolBarMenu.FullScreen }, Show = false });
                    _eventAggregator.GetEvent<ShowVideoFullScreenBtnEvent>().Publish(true);
                }
                else  //切到视频
                {
                    content = RegionHelper.GetView("VideoView");
                    var mapview = RegionHelper.GetView("MapView");
                    _regionManager.Regions["MainContentRegion"].Activate(content);
                    _regionManager.Regions["MainContentRegion"].Remove(content);
                    _regionManager.Regions["MainContentRegion"].Activate(mapview);

                    _eventAggregator.GetEvent<ShowToolBarEvent>().Publish(new ShowToolBarEventParam { MenuItemIds = new System.Collections.Generic.List<int> { (int)ToolBarMenu.FullScreen }, Show = true });
                    _eventAggregator.GetEvent<ShowVideoFullScreenBtnEvent>().Publish(false);
                }

                // this.content is the named control from the XAML, not the local variable of the
                // same name that holds the chosen view.
                this.content.Content = content;
                this.InvalidateVisual();

                this.Activate();

            }, ThreadOption.UIThread, true);

            // Publisher thread on purpose: the countdown dialog publishes this from a background
            // task and awaits it, so the close must happen during that publish. Close is invoked
            // synchronously on the window's own dispatcher.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                CommonHelper.LogDebug("second screen window closed...");
                Dispatcher.Invoke(new System.Action(this.Close));
            }, ThreadOption.PublisherThread);
        }
    }
}
