/*
 * A MEF-exported side-bar user control whose DataContext is the RecordSideBarViewModel that MEF
 * imports into its write-only Vm property.
 */
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using CommonServiceLocator;
using System.Windows.Controls;
using System.ComponentModel.Composition;

namespace NewClientWpf.Modules.RecordSideBar.View
{
    /// <summary>
    /// RecordSideBarView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class RecordSideBarView : UserControl
    {
        public RecordSideBarView()
        {
            InitializeComponent();
        }

        private void Subscribe()
        {
        }

        /// <summary>
        /// MEF sets this after construction, so the DataContext is null inside the constructor.
        /// </summary>
        [Import]
        RecordSideBarViewModel Vm
        {
            set { this.DataContext = value; }
        }
    }
}
