/*
 * Hides the DataGrid's fifth, sixth and seventh columns when the behavior attaches, then ties them
 * to the ShowDiskExtInfo flag of a DeviceDetailViewModel found in the grid's DataContext.
 * OnAttached copies the columns and collapses the three. Loaded then sets them from the flag and
 * subscribes to PropertyChanged, and Unloaded removes that subscription. After Loaded, the handler
 * only ever switches the columns to visible.
 */
using NewClientWpf.Modules.Device.ViewModel;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace NewClientWpf.Modules.Device.Behavior
{
    /// <summary>
    /// 存储设备的显示隐藏
    /// </summary>
    public class DiskInfoDataGridHeaderVisibilityBehavior : Microsoft.Xaml.Behaviors.Behavior<DataGrid>
    {
        /// <summary>
        /// A snapshot of the grid's columns taken at attach time, so indexes 4 to 6 mean the
        /// columns declared then; columns added later are not tracked.
        /// </summary>
        private readonly List<DataGridColumn> _dataGridColumns = new List<DataGridColumn>();

        protected override void OnAttached()
        {
            base.OnAttached();
            foreach (var item in AssociatedObject.Columns)
            {
                _dataGridColumns.Add(item);
            }
            // Indexes 4, 5 and 6 need at least seven columns, or the list indexer throws while
            // attaching.
            _dataGridColumns[4].Visibility = Visibility.Collapsed; // 绑定任务
            _dataGridColumns[5].Visibility = Visibility.Collapsed; // 驱动器名称
            _dataGridColumns[6].Visibility = Visibility.Collapsed; // 警示文件
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;

        }

        /// <summary>
        /// The handler is removed only if the DataContext is still a DeviceDetailViewModel and is
        /// the same instance that Loaded subscribed to.
        /// </summary>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid?.DataContext is DeviceDetailViewModel vm)
            {
                vm.PropertyChanged -= Vm_PropertyChanged;
            }
        }

        /// <summary>
        /// With any other DataContext type, the three columns stay collapsed and no handler is
        /// attached.
        /// </summary>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid?.DataContext is DeviceDetailViewModel vm)
            {
                _dataGridColumns[4].Visibility = vm.ShowDiskExtInfo ? Visibility.Visible : Visibility.Collapsed;
                _dataGridColumns[5].Visibility = vm.ShowDiskExtInfo ? Visibility.Visible : Visibility.Collapsed;
                _dataGridColumns[6].Visibility = vm.ShowDiskExtInfo ? Visibility.Visible : Visibility.Collapsed;
                vm.PropertyChanged += Vm_PropertyChanged;
            }
        }

        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is DeviceDetailViewModel vm))
            {
                return;
            }

            // A change of ShowDiskExtInfo to false is not applied here, so shown columns stay
            // shown until the next Loaded re-reads the flag.
            if (e.PropertyName == "ShowDiskExtInfo" && vm.ShowDiskExtInfo)
            {
                _dataGridColumns[4].Visibility = Visibility.Visible;
                _dataGridColumns[5].Visibility = Visibility.Visible;
                _dataGridColumns[6].Visibility = Visibility.Visible;
            }
        }
    }
}
