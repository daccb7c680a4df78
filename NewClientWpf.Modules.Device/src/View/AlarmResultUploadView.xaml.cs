using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Lists the uploaded alarm results; closing only hides it, so the tree shows it again on the
    /// next push.
    /// </summary>
    public partial class AlarmResultUploadView : BaseDialog
    {
        public AlarmResultUploadView()
        {
            InitializeComponent();
        }
    }
}
