/*
 * A dialog that builds its own history view model and closes itself when CloseTrackHistoryEvent is
 * published, then gives activation and focus back to the application's main window.
 */
using System;
using System.Windows;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Controls;

namespace NewClientWpf.Modules.TrackSideBar.View
{
    /// <summary>
    /// TrackDataHistoryView.xaml 的交互逻辑
    /// </summary>
    public partial class TrackDataHistoryView : BaseDialog
    {
        /// <summary>
        /// Token from the close subscription; it is needed to remove that exact subscription when
        /// the window closes.
        /// </summary>
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;

        public TrackDataHistoryView()
        {
            InitializeComponent();
            DataContext = new TrackDataHistoryViewModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Closed += TrackDataHistoryView_Closed;
            // The final true keeps a strong reference to this handler, so without the unsubscribe
            // on Closed the aggregator would keep the window alive and call Close on it again.
            _closeToken = _eventAggregator.GetEvent<CloseTrackHistoryEvent>().Subscribe(p =>
            {
                Close();
                // The null checks cover the case where the application has no main window.
                Application.Current.MainWindow?.Activate();
                Application.Current.MainWindow?.Focus();
            }, ThreadOption.UIThread, true);
        }

        private void TrackDataHistoryView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseTrackHistoryEvent>().Unsubscribe(_closeToken);
        }
    }
}
