using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Wi-Fi download tasks of a device: query, add and delete.
    /// </summary>
    public partial class WifiDownloadTaskManageView : BaseDialog
    {
        public WifiDownloadTaskManageView()
        {
            InitializeComponent();
        }
    }
}
