using NewClientWpf.Modules.Device.ViewModel.Jt808;
using System;
using NewClientWpf.PubStubEvents;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls;
using NewClientWpf.Controls.UserControls;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// CameraSnapshot.xaml 的交互逻辑
    /// </summary>
    public partial class CameraSnapshot : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private CameraSnapshotViewMode _model;
        private SubscriptionToken _closeToken;

        /// <summary>
        /// The dialog closes itself when CloseJt808CameraSnapshotWindowEvent is published; the
        /// subscription is marshalled to the UI thread because Close must run there.
        /// </summary>
        public CameraSnapshot(string devID)
        {
            this.InitializeComponent();
            this.Model = new CameraSnapshotViewMode(devID);
            this._eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._closeToken = this._eventAggregator.GetEvent<CloseJt808CameraSnapshotWindowEvent>().Subscribe((data) =>
            {
                this.Close();

            } , ThreadOption.UIThread);
            Closed += CameraSnapshot_Closed;
        }

        void CameraSnapshot_Closed(object sender, EventArgs e)
        {
            // Unsubscribing on Closed keeps the aggregator from invoking Close on a window that is
            // already gone.
            this._eventAggregator.GetEvent<CloseJt808CameraSnapshotWindowEvent>().Unsubscribe(this._closeToken);
        }

        private CameraSnapshotViewMode Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                DataContext = _model;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire during InitializeComponent before txtRec exists, so each
            // branch returns early while it is still null.
            if (cbxCapAndRec.SelectedIndex == 0)
            {
                if (txtRec == null)
                {
                    return;
                }
                // Index 0 disables the recording field and forces it to "0".
                txtRec.IsEnabled = false;
                txtRec.Text = "0";
                txtShotInterval.IsEnabled = true;
            }
            else if (cbxCapAndRec.SelectedIndex == 1)
            {
                if (txtRec == null)
                {
                    return;
                }
                // Index 1 zeroes and disables the interval and sets the snapshot count to 65535.
                txtShotInterval.Text = "0";
                txtShotInterval.IsEnabled = false;
                txtRec.IsEnabled = true;
                txtSnapShotNum.Text = "65535";
            }
        }
    }
}
