using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// The stored multimedia of one device: search, upload of a time range, and upload of one item
    /// by its id.
    /// </summary>
    public partial class MultimediaStorge : BaseDialog
    {
        public MultimediaStorge(string devId)
        {
            InitializeComponent();
            DataContext = new MultimediaStorgeViewModel(devId);
        }
    }
}
