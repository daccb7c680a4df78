using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Statistatics.View
{
    /// <summary>
    /// The important-alarm reminder: the counts of vehicles not recording and with disk faults.
    /// </summary>
    public partial class ImportantAlarmSettingView : BaseDialog
    {
        public ImportantAlarmSettingView()
        {
            InitializeComponent();
        }
    }
}
