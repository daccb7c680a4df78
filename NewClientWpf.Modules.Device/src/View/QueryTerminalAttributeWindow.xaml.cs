using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Shows the attributes a JT/T 808 terminal reported.
    /// </summary>
    public partial class QueryTerminalAttributeWindow : BaseDialog
    {
        public QueryTerminalAttributeWindow()
        {
            InitializeComponent();
        }
    }
}
