/*
 * Vehicle control dialog that binds its view to a new VehicleControlCoustomViewModel for the given
 * device id. The code-behind holds no other logic.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// VehicleControlCoustom.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleControlCoustom : BaseDialog
    {
        public VehicleControlCoustom(string devId)
        {
            InitializeComponent();
            this.DataContext = new VehicleControlCoustomViewModel(devId);
        }
    }
}
