using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.ViewModel.Upgrade;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow.Upgrade
{
    /// <summary>
    /// Uploads an upgrade file for the device; closes when AddUpgradeCloseEvent reports the
    /// upload done.
    /// </summary>
    public partial class AddUpgradeFile : BaseDialog
    {
        public AddUpgradeFile(string devId)
        {
            InitializeComponent();
            DataContext = new AddUpgradeFileViewModel(devId);
            var closeEvent = ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<AddUpgradeCloseEvent>();
            var token = closeEvent.Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => closeEvent.Unsubscribe(token);
        }
    }
}
