using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Dialog querying the circle, rectangle, polygon and route areas a device holds, one tab each.
    /// </summary>
    public partial class QueryAreasAndLinesView : BaseDialog
    {
        public QueryAreasAndLinesView()
        {
            InitializeComponent();
        }
    }
}
