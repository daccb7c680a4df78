using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Talk-back manager: the vehicles that asked to talk, answered, hung up or shown on the map from here.
    /// </summary>
    public partial class TalkBackManageView : BaseDialog
    {
        public TalkBackManageView()
        {
            InitializeComponent();
        }
    }
}
