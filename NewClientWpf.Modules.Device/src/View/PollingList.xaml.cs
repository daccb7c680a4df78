/*
 * Code-behind for a polling-group list. It binds a new PollingListViewModel as the data context
 * and opens the add-group and group-configuration windows from button clicks. It also makes a
 * right-click on a tree entry select that entry. The right-click handler hit-tests the pointer
 * position. When the hit lands on a TextBlock, it climbs the visual tree with GetParentObject to
 * reach the owning TreeViewItem.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CommonServiceLocator;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Modules.Device.ViewModel;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// PollingList.xaml 的交互逻辑
    /// </summary>
    public partial class PollingList
    {
        private PollingListViewModel _model;
        private readonly IEventAggregator _eventAggregator;
        public PollingList()
        {
            InitializeComponent();
            Model = new PollingListViewModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// Setting the model also sets DataContext, so bindings follow whichever view model was
        /// last assigned.
        /// </summary>
        private PollingListViewModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                DataContext = _model;
            }
        }

        private void AddPollingGroup_OnClick(object sender, RoutedEventArgs e)
        {
            new AddPollingGroup().Show();
        }

        private void GroupCongfig_OnClick(object sender, RoutedEventArgs e)
        {
            new GroupConfiguration(true).Show();
        }

        /// <summary>
        /// Runs in the preview (tunnelling) phase, so it sees the press before the tree and its
        /// items do. When the hit is not a TextBlock, the event is marked handled, which stops the
        /// press from routing further and leaves the selection unchanged.
        /// </summary>
        private void TreeView_OnPreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(treeView);
            TextBlock textBlock = VisualTreeHelper.HitTest(treeView, point).VisualHit as TextBlock;
            if (textBlock != null)
            {
                var treeViewItem = GetParentObject<TreeViewItem>(textBlock);
                treeViewItem.Focus();
                treeViewItem.IsSelected = true;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Walks up the visual tree starting from obj's parent, not obj itself. It returns the
        /// first ancestor that is a T, or null once the root is passed without a match.
        /// </summary>
        public T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement
        {
            DependencyObject parent = VisualTreeHelper.GetParent(obj);

            while (parent != null)
            {
                if (parent is T)
                {
                    return (T)parent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;

        }
    }
}
