using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// The position report of one JT/T 808 device: the view model asks for it when the window
    /// loads and fills in the reply and the pushed reports.
    /// </summary>
    public partial class VechileReport : BaseDialog
    {
        public VechileReport(string devId)
        {
            InitializeComponent();
            DataContext = new VechileReportViewModel(devId);
        }
    }
}
