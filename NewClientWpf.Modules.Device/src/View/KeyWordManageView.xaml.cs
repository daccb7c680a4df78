using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Voice keywords of a terminal and of the platform library: add, delete, clear.
    /// </summary>
    public partial class KeyWordManageView : BaseDialog
    {
        public KeyWordManageView()
        {
            InitializeComponent();
        }
    }
}
