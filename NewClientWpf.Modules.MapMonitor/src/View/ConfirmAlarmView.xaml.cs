using System.ComponentModel.Composition;
using NewClientWpf.Controls;
using NewClientWpf.Modules.MapMonitor.ViewModel;

namespace NewClientWpf.Modules.MapMonitor.View
{
    /// <summary>
    /// The window of the alarms waiting for confirmation. One shared instance is resolved from
    /// the container each time an alarm asks for it; closing only hides it, so the next alarm
    /// shows the same window and list again.
    /// </summary>
    [Export]
    public partial class ConfirmAlarmView : BaseDialog
    {
        [Import]
        ConfirmAlarmViewModel Vm
        {
            set => DataContext = value;
        }

        public ConfirmAlarmView()
        {
            InitializeComponent();
            CloseHide = true;
        }
    }
}
