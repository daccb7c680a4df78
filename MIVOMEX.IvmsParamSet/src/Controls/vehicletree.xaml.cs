/*
 * A tree view control that, on load, gives its named tree and SearchCombox elements to a
 * VehicleTreeViewModel data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace MIVOMEX.ParamSet.Controls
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

        void VehicleTree_Loaded(object sender, RoutedEventArgs e)
        {
            // This exact type check skips subclasses of the view model, and it repeats on every
            // Loaded event.
            if (DataContext != null && DataContext.GetType() == typeof(VehicleTreeViewModel))
            {
                (DataContext as VehicleTreeViewModel).tree = tree;
                (DataContext as VehicleTreeViewModel).SearchCombox = SearchCombox;
            }
        }
    }
}
