/*
 * Code-behind for a MEF-exported dialog whose view model is injected through a write-only import
 * property and becomes its DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.ViewModel;
using System.ComponentModel.Composition;

namespace NewClientWpf
{
    [Export]
    public partial class AnnouncementManageView : BaseDialog
    {
        public AnnouncementManageView()
        {
            InitializeComponent();
        }

        [Import]
        public AnnouncementManageViewModel Vm
        {
            set { this.DataContext = value; }
        }
    }
}
