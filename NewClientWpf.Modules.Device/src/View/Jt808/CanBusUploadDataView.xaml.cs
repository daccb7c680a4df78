using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Dialog listing one uploaded CAN bus data batch.
    /// </summary>
    public partial class CanBusUploadDataView : BaseDialog
    {
        public CanBusUploadDataView()
        {
            InitializeComponent();
        }
    }
}
