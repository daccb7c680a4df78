using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Dialog listing the driving recorder files a device has uploaded.
    /// </summary>
    public partial class DrivingRecorderCollectHistoryView : BaseDialog
    {
        public DrivingRecorderCollectHistoryView()
        {
            InitializeComponent();
        }
    }
}
