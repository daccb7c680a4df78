using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using NewClientWpf.Modules.Device.ViewModel;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// The talk-back groups of the side bar: groups and their vehicles, started and stopped here.
    /// The sound devices of the view model are bound to the window that holds this list.
    /// </summary>
    public partial class TalkBackList : UserControl
    {
        public TalkBackList()
        {
            InitializeComponent();
            var vm = new TalkBackListViewModel();
            DataContext = vm;
            Loaded += (s, e) =>
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    vm.WinHandle = new WindowInteropHelper(window).Handle;
                }
            };
        }
    }
}
