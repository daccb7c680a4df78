using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Text sending of the JT/T 808-2019 devices; the device tree sets its TxtSendJt2019ViewModel
    /// as the DataContext.
    /// </summary>
    public partial class TxtSendJt2019View : BaseDialog
    {
        public TxtSendJt2019View()
        {
            InitializeComponent();
        }
    }
}
