using NewClientWpf.Infrastructure;
using Prism.Events;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    public class SetFtpTaskConfigViewModel : ObservableBase
    {
        public SetFtpTaskConfigViewModel(IEventAggregator eventAggregator)
        {
        }
    }
}
