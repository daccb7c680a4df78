using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Text sending of the older JT/T 808 devices to the checked vehicles, the one it was opened
    /// for preselected.
    /// </summary>
    public partial class TxtSend : BaseDialog
    {
        public TxtSend(string plateNo)
        {
            InitializeComponent();
            DataContext = new TxtSendViewModel(plateNo);
        }
    }
}
