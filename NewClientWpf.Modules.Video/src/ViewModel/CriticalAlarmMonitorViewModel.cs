using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Video.ViewModel
{
    /// <summary>
    /// DataContext of the critical alarm video window, which MEF imports into it. The window plays
    /// its queue itself, so nothing is bound yet.
    /// </summary>
    [Export]
    public class CriticalAlarmMonitorViewModel : ObservableBase
    {
    }
}
