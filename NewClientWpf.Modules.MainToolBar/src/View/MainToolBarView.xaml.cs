/*
 * A toolbar user control whose data context is set when MEF injects the exported
 * MainToolBarViewModel.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using NewClientWpf.Modules.MainToolBar.ViewModel;

namespace NewClientWpf.Modules.MainToolBar.View
{
    /// <summary>
    /// Interaction logic for MainToolBarView.xaml
    /// </summary>
    [Export]
    public partial class MainToolBarView : UserControl
    {
        public MainToolBarView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This import has only a setter, so DataContext is assigned after construction and is
        /// still unset inside the constructor.
        /// </summary>
        [Import]
        private MainToolBarViewModel Vm
        {
            set { DataContext = value; }
        }
    }
}
