/*
 * Builds the window for one device: loads its XAML, creates an AIParamViewModel from the device
 * id, gives that view model a back-reference to this window and makes it the DataContext.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// AIParamView.xaml 的交互逻辑
    /// </summary>
    public partial class AIParamView
    {
        public AIParamView(string devId)
        {
           
            this.InitializeComponent();
            AIParamViewModel vm = new AIParamViewModel(devId);
            vm.Window = this;
            this.DataContext = vm;
            
        }
    }
}
