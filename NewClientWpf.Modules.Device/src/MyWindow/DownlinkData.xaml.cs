using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Transparent data sent down to one device, as text or as the hex of its bytes.
    /// </summary>
    public partial class DownlinkData : BaseDialog
    {
        public DownlinkData(string devId)
        {
            InitializeComponent();
            DataContext = new DownlinkViewModel(devId);
        }
    }
}
