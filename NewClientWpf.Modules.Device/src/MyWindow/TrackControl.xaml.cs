using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Temporary position tracking of one device: report interval and how long it lasts.
    /// </summary>
    public partial class TrackControl : BaseDialog
    {
        public TrackControl(string devId)
        {
            InitializeComponent();
            DataContext = new TrackControlViewModel(devId);
        }
    }
}
