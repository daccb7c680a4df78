using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Sends a driver face of the platform library to a device.
    /// </summary>
    public partial class SendDriverFaceInfoView : BaseDialog
    {
        public SendDriverFaceInfoView()
        {
            InitializeComponent();
        }
    }
}
