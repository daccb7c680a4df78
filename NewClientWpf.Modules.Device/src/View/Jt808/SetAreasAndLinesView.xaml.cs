using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Dialog setting circle, rectangle, polygon and route areas on devices, one tab each.
    /// </summary>
    public partial class SetAreasAndLinesView : BaseDialog
    {
        public SetAreasAndLinesView()
        {
            InitializeComponent();
        }
    }
}
