/*
 * Closes this dialog, then focuses and activates the main window, whenever CloseSelectDeviceEvent
 * is published on the shared event aggregator. The subscription is made in the constructor and
 * removed when the window closes.
 */
using MIVOMEX.ParamSet.Controls;
using MIVOMEX.Framework;
using CommonServiceLocator;
using Prism.Events;
using System.Windows;
using MIVOMEX.ParamSet.Events;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// SelectDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectDeviceView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeToken;

        public SelectDeviceView()
        {
            InitializeComponent();

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Closed += SelectDeviceView_Closed;

            Subscribe();
        }

        private void Subscribe()
        {
            // Passing true keeps a strong reference to the handler, so the aggregator holds this
            // view until the Closed handler unsubscribes. UIThread dispatches the handler to the
            // UI thread, so a publisher on any thread can close the window.
            _closeToken = _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe(p =>
            {
                Close();
                Application.Current.MainWindow?.Focus();
                Application.Current.MainWindow?.Activate();
            }, ThreadOption.UIThread, true);
        }

        private void SelectDeviceView_Closed(object sender, System.EventArgs e)
        {
            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Unsubscribe(_closeToken);
        }

    }
}
