/*
 * Dialog for one device's info play menu. The devID constructor binds an InfoPlayMenuViewModel
 * created for that ID. The parameterless constructor only loads the XAML and sets no DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// InfoPlayMenuSet.xaml 的交互逻辑
    /// </summary>
    public partial class InfoPlayMenuSet : BaseDialog
    {
        private string DevID;
        public InfoPlayMenuSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Private and write-only: setting it just replaces the dialog's DataContext, which the
        /// XAML bindings read.
        /// </summary>
        private InfoPlayMenuViewModel VM { set => DataContext = value; }

        public InfoPlayMenuSet(string devID)
        {
            InitializeComponent();
            DevID = devID;
            VM = new InfoPlayMenuViewModel(devID);

        }


    }
}
