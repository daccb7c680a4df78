/*
 * Tree control that, once loaded, hands its tree and search combo box to a VehicleTreeViewModel
 * data context, and marks some tree selection changes as handled.
 */
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls.UserControls;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// VehicleTree.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleTree : UserControl
    {
        public VehicleTree()
        {
            InitializeComponent();
            this.Loaded += VehicleTree_Loaded;
        }

        private void VehicleTree_Loaded(object sender, RoutedEventArgs e)
        {
            // The type check is an exact match, so a subclass of VehicleTreeViewModel used as the
            // data context is not wired.
            if (this.DataContext != null && this.DataContext.GetType()==typeof(VehicleTreeViewModel))
            {
                ((VehicleTreeViewModel)this.DataContext).tree = tree;
                ((VehicleTreeViewModel)this.DataContext).SearchCombox = SearchCombox;
            }
        }

        private bool _isFirstTime=true;
       
        /// <summary>
        /// Before the first non-null selection, only a change to null is marked handled. After it,
        /// a change to or from null is also marked handled, which stops it from routing further.
        /// </summary>
        private void Tree_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue == null || (!_isFirstTime && e.OldValue == null))
            {
                e.Handled = true;
            }
            else
            {
                _isFirstTime = false;
            }
        }
    }
}
