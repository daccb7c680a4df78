/*
 * Hosts the vehicle tree and its search box and connects both to a VehicleTreeViewModel data
 * context when the control loads. On Loaded it gives the view model references to the tree and the
 * search box, sends each ItemSelected from the search box to the view model's FuzzySearchCommand,
 * and runs LoadedCommand. If the data context is any other type, nothing is connected.
 */
using System.Windows;
using System.Windows.Controls;

namespace MIVOMEX.DevUpgrade.Controls
{
    /// <summary>
    /// VehicleTree.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleTree : UserControl
    {
        public VehicleTree()
        {
            InitializeComponent();
            Loaded += VehicleTree_Loaded;
        }
        /// <summary>
        /// Stays true until the tree's first selection change that has a non-null new item.
        /// </summary>
        private bool _isFirstTime = true;
        private void VehicleTree_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null && DataContext.GetType() == typeof(VehicleTreeViewModel))
            {
                ((VehicleTreeViewModel)DataContext).tree = tree;
                ((VehicleTreeViewModel)DataContext).SearchCombox = SearchCombox;
                // A pick in the search box selects and ticks that vehicle in the tree.
                SearchCombox.ItemSelected -= SearchCombox_ItemSelected;
                // Removing the handler before adding it keeps a single subscription even when
                // Loaded fires more than once.
                SearchCombox.ItemSelected += SearchCombox_ItemSelected;
                // Builds the tree once; later Loaded events do nothing (see OnLoaded).
                ((VehicleTreeViewModel)DataContext).LoadedCommand.Execute(null);
            }
        }
        private void SearchCombox_ItemSelected(object sender, RoutedEventArgs e)
        {
            (DataContext as VehicleTreeViewModel)?.FuzzySearchCommand.Execute(e as ItemSelectedEventArgs);
        }
        private void Tree_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // After the first real selection, any change to or from nothing is marked handled so
            // that it stops travelling up the element tree. The first change is let through even
            // when OldValue is null.
            if(e.NewValue == null || (!_isFirstTime && e.OldValue == null))
            {
                e.Handled = true;
            }
            else _isFirstTime = false;
        }
    }
}
