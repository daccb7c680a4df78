/*
 * Keeps the WIFI download task grid's sixth column collapsed unless the ShowDownChannel flag of a
 * WifiDownloadTaskManageViewModel in the DataContext is true. On attach the columns are copied and
 * index 5 is collapsed. Loaded then syncs that column with the flag and subscribes to
 * PropertyChanged, and Unloaded unsubscribes.
 */
using NewClientWpf.Modules.Device.ViewModel;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace NewClientWpf.Modules.Device.Behavior {
    /// <summary>
    /// WIFI文件下载中心 - 表头的显示隐藏
    /// </summary>
    public class WifiTaskDataGridHeaderVisibilityBehavior : Microsoft.Xaml.Behaviors.Behavior<DataGrid> {
        /// <summary>
        /// Column snapshot taken at attach; later column changes are not reflected in it.
        /// </summary>
        private readonly List<DataGridColumn> _dataGridColumns = new List<DataGridColumn>();

        /// <summary>
        /// Index 5 used below needs at least six columns at attach time, or the indexer throws.
        /// </summary>
        protected override void OnAttached() {
            base.OnAttached();
            foreach (var item in AssociatedObject.Columns) {
                _dataGridColumns.Add(item);
            }
            //默认不显示通道，有些设备不支持回去下载子码流

            // 通道
            _dataGridColumns[5].Visibility = Visibility.Collapsed;
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;

        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e) {
            var dataGrid = sender as DataGrid;
            if (dataGrid?.DataContext is WifiDownloadTaskManageViewModel vm) {
                vm.PropertyChanged -= Vm_PropertyChanged;
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
            var dataGrid = sender as DataGrid;
            if (dataGrid?.DataContext is WifiDownloadTaskManageViewModel vm) {
                // If the DataContext is another type, the column stays collapsed and nothing is
                // subscribed.
                _dataGridColumns[5].Visibility = vm.ShowDownChannel ? Visibility.Visible : Visibility.Collapsed;
                vm.PropertyChanged += Vm_PropertyChanged;
            }
        }

        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (!(sender is WifiDownloadTaskManageViewModel vm)) {
                return;
            }

            // Only a true value is applied; when the flag turns false the column keeps its current
            // visibility.
            if (e.PropertyName == "ShowDownChannel" && vm.ShowDownChannel) {
                _dataGridColumns[5].Visibility = Visibility.Visible;
            }
        }
    }
}
