/*
 * Dialog code-behind that closes the window when a CloseSelectDeviceEvent is published, then
 * focuses and activates the application's main window. The constructor resolves the event
 * aggregator, hooks Closed and subscribes. The Closed handler removes the subscription by its
 * token.
 */
using System.Windows;
using MIVOMEX.DevUpgrade.Events;
using MIVOMEX.Framework;
using CommonServiceLocator;
using Prism.Events;

namespace MIVOMEX.DevUpgrade.Controls
{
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
            // Handled on the UI thread with a strong reference kept, so the Unsubscribe on Closed
            // is what releases this window from the aggregator.
            _closeToken = _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe(str =>
            {
                this.Close();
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
