/*
 * Shows and hides the columns of an alarm query DataGrid by position, according to the MainType
 * and AlarmType values of an AlarmQueryViewModel. When the behavior attaches, it copies the grid's
 * columns into a list and collapses a fixed default set. It subscribes to the view model's
 * PropertyChanged when the grid loads and unsubscribes when it unloads. A change to either query
 * property first resets a common set of columns, then applies one branch per main type, so the
 * result depends only on the latest values and not on which property changed first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using NewClientWpf.Model.ModelV2;
using NewClientWpf.Modules.EvidenceCenter.ViewModel;

namespace NewClientWpf.Modules.EvidenceCenter.Behavior
{
    /// <summary>
    /// 根据查询条件（警情类型、警报类型），设置表格列头的显示/隐藏。
    /// </summary>
    public class DataGridColHeaderVisibilityBehavior : Microsoft.Xaml.Behaviors.Behavior<DataGrid>
    {
        // 列集合
        private readonly List<DataGridColumn> _dataGridColumns = new List<DataGridColumn>();

        /// <summary>
        /// Captures the columns, sets the state shown before any query is chosen, and defers
        /// hooking the view model until Loaded.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Takes a one-time snapshot; columns added to the grid afterwards are not in the list
            // and are never shown or hidden here.
            foreach (DataGridColumn gridColumn in AssociatedObject.Columns)
            {
                _dataGridColumns.Add(gridColumn);
            }
            // Collapses 6–11 and 18–42 as the default. Columns 4, 12, 13 and 45 are not touched
            // here, so they keep their declared visibility until the first query change.
            _dataGridColumns[6].Visibility = Visibility.Collapsed;
            _dataGridColumns[7].Visibility = Visibility.Collapsed;
            _dataGridColumns[8].Visibility = Visibility.Collapsed;
            _dataGridColumns[9].Visibility = Visibility.Collapsed;
            _dataGridColumns[10].Visibility = Visibility.Collapsed;
            _dataGridColumns[11].Visibility = Visibility.Collapsed;
            _dataGridColumns[18].Visibility = Visibility.Collapsed;
            _dataGridColumns[19].Visibility = Visibility.Collapsed;
            _dataGridColumns[20].Visibility = Visibility.Collapsed;
            _dataGridColumns[21].Visibility = Visibility.Collapsed;
            _dataGridColumns[22].Visibility = Visibility.Collapsed;
            _dataGridColumns[23].Visibility = Visibility.Collapsed;
            _dataGridColumns[24].Visibility = Visibility.Collapsed;
            _dataGridColumns[25].Visibility = Visibility.Collapsed;
            _dataGridColumns[26].Visibility = Visibility.Collapsed;
            _dataGridColumns[27].Visibility = Visibility.Collapsed;
            _dataGridColumns[28].Visibility = Visibility.Collapsed;
            _dataGridColumns[29].Visibility = Visibility.Collapsed;
            _dataGridColumns[30].Visibility = Visibility.Collapsed;
            _dataGridColumns[31].Visibility = Visibility.Collapsed;
            _dataGridColumns[32].Visibility = Visibility.Collapsed;
            _dataGridColumns[33].Visibility = Visibility.Collapsed;
            _dataGridColumns[34].Visibility = Visibility.Collapsed;
            _dataGridColumns[35].Visibility = Visibility.Collapsed;
            _dataGridColumns[38].Visibility = Visibility.Collapsed;
            _dataGridColumns[36].Visibility = Visibility.Collapsed;
            _dataGridColumns[37].Visibility = Visibility.Collapsed;
            _dataGridColumns[39].Visibility = Visibility.Collapsed;
            _dataGridColumns[40].Visibility = Visibility.Collapsed;
            _dataGridColumns[41].Visibility = Visibility.Collapsed;
            _dataGridColumns[42].Visibility = Visibility.Collapsed;
            // Also hides the four columns 14–17 that only the FaceRecognition branch shows.
            ShowOrHideFaceRecognition(Visibility.Collapsed);

            // DataContext is read in the Loaded and Unloaded handlers rather than here, so a view
            // model assigned between attach and load is still found.
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        /// <summary>
        /// Removes the handler from whichever AlarmQueryViewModel is the DataContext at unload
        /// time.
        /// </summary>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            // With any other DataContext, or none, there is nothing to unhook.
            if (!((sender as DataGrid)?.DataContext is AlarmQueryViewModel vm))
                return;
            vm.PropertyChanged -= Vm_PropertyChanged;
        }

        /// <summary>
        /// Hooks the handler each time the grid loads; paired with Unloaded, a grid that is loaded
        /// and unloaded repeatedly gets one subscription per load.
        /// </summary>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Only an AlarmQueryViewModel exposes the MainType and AlarmType values the handler
            // reads; for any other DataContext the columns stay in their attach-time state.
            if (!((sender as DataGrid)?.DataContext is AlarmQueryViewModel vm))
                return;
            vm.PropertyChanged += Vm_PropertyChanged;
        }

        /// <summary>
        /// Recomputes column visibility from the view model's current MainType and AlarmType
        /// whenever either one is reported as changed; all other property names are ignored.
        /// </summary>
        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is the view model that raised the event, and its current values are read
            // directly rather than taken from the event arguments.
            if (!(sender is AlarmQueryViewModel vm))
                return;
            #region 查询条件：警情类型、警报类型
            if (e.PropertyName == "MainType" || e.PropertyName == "AlarmType")
            {
                // Resets to a common baseline first: 45, 12 and 13 visible, and 6–11 and 18–42
                // collapsed. Each branch below then changes only what differs from this baseline.
                // A MainType that matches no branch ends with just this baseline, and columns 4
                // and 14–17 keep whatever the previous query left.
                _dataGridColumns[45].Visibility = Visibility.Visible;
                _dataGridColumns[12].Visibility = Visibility.Visible;
                _dataGridColumns[13].Visibility = Visibility.Visible;
                _dataGridColumns[18].Visibility = Visibility.Collapsed;
                _dataGridColumns[19].Visibility = Visibility.Collapsed;
                _dataGridColumns[20].Visibility = Visibility.Collapsed;
                _dataGridColumns[21].Visibility = Visibility.Collapsed;
                _dataGridColumns[22].Visibility = Visibility.Collapsed;
                _dataGridColumns[23].Visibility = Visibility.Collapsed;
                _dataGridColumns[24].Visibility = Visibility.Collapsed;
                _dataGridColumns[25].Visibility = Visibility.Collapsed;
                _dataGridColumns[26].Visibility = Visibility.Collapsed;
                _dataGridColumns[27].Visibility = Visibility.Collapsed;
                _dataGridColumns[28].Visibility = Visibility.Collapsed;
                _dataGridColumns[29].Visibility = Visibility.Collapsed;
                _dataGridColumns[30].Visibility = Visibility.Collapsed;
                _dataGridColumns[31].Visibility = Visibility.Collapsed;
                _dataGridColumns[10].Visibility = Visibility.Collapsed;
                _dataGridColumns[11].Visibility = Visibility.Collapsed;
                _dataGridColumns[6].Visibility = Visibility.Collapsed;
                // Column 7 copies column 6, so the two always end in the same state; here both are
                // collapsed.
                _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                _dataGridColumns[8].Visibility = Visibility.Collapsed;
                _dataGridColumns[9].Visibility = Visibility.Collapsed;
                _dataGridColumns[32].Visibility = Visibility.Collapsed;
                _dataGridColumns[33].Visibility = Visibility.Collapsed;
                _dataGridColumns[34].Visibility = Visibility.Collapsed;
                _dataGridColumns[35].Visibility = Visibility.Collapsed;
                _dataGridColumns[38].Visibility = Visibility.Collapsed;
                _dataGridColumns[36].Visibility = Visibility.Collapsed;
                _dataGridColumns[37].Visibility = Visibility.Collapsed;
                _dataGridColumns[39].Visibility = Visibility.Collapsed;
                _dataGridColumns[40].Visibility = Visibility.Collapsed;
                _dataGridColumns[41].Visibility = Visibility.Collapsed;
                _dataGridColumns[42].Visibility = Visibility.Collapsed;
                // MainType values are compared as ints against ModuleType members, so MainType has
                // to hold the enum's numeric value.
                if (vm.MainType == (int)ModuleType.Adas)
                {
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    // Column 4 is not part of the baseline, so every branch that depends on it
                    // sets it explicitly.
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    // Example: AlarmType 16 shows columns 9 and 10 and leaves 6, 7 and 8
                    // collapsed. AlarmType 2 shows 6, 7 and 8 and leaves 9 and 10 collapsed.
                    _dataGridColumns[10].Visibility =
                        vm.AlarmType == 6 ||
                        vm.AlarmType == 16
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[6].Visibility =
                        vm.AlarmType == 1 ||
                        vm.AlarmType == 2
                            ? Visibility.Visible
                            : Visibility.Collapsed; // 报警类型
                    // Must come after column 6 is assigned, because it copies column 6's new
                    // value; AlarmType 1 therefore shows both 6 and 7, but not 8.
                    _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                    _dataGridColumns[8].Visibility = vm.AlarmType == 2
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[9].Visibility =
                        vm.AlarmType == 6 ||
                        vm.AlarmType == 16
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    // Column 11 stays collapsed for every AlarmType under this main type.
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.Dsm)
                {
                    // Keeps the baseline's 12 and 13 visible and collapses 6–10; only column 11
                    // depends on the alarm type.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = Visibility.Collapsed;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    // AlarmType 1 shows column 11; any other value leaves it collapsed.
                    _dataGridColumns[11].Visibility =
                        vm.AlarmType == 1 ? Visibility.Visible : Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.FaceRecognition)
                {
                    // The only branch that shows columns 14–17. It also hides 12, 13 and column 4,
                    // which most other branches leave visible. Column 45 stays visible from the
                    // baseline.
                    ShowOrHideFaceRecognition(Visibility.Visible);
                    _dataGridColumns[12].Visibility = Visibility.Collapsed;
                    _dataGridColumns[13].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                    _dataGridColumns[4].Visibility = Visibility.Collapsed; // 坐席
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = Visibility.Collapsed;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.IllegalReporting)
                {
                    // Only column 4 and column 10 are set; everything else keeps the baseline, so
                    // 12, 13 and 45 stay visible and 6–11 stay collapsed.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.Bsd)
                {
                    // Same as the baseline except that column 4 is hidden and columns 14–17 are
                    // collapsed.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[4].Visibility = Visibility.Collapsed; // 坐席
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.Gnss)
                {
                    // Example: AlarmType 1 shows 18, 19 and 20, and AlarmType 4 shows only 18.
                    // This branch calls neither ShowOrHideFaceRecognition nor sets column 4, so
                    // those keep their previous state.
                    _dataGridColumns[18].Visibility = vm.AlarmType == 1 ||
                                                      vm.AlarmType == 4
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[19].Visibility = vm.AlarmType == 1
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[20].Visibility = vm.AlarmType == 1
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.Monitor || vm.MainType == (int)ModuleType.Jt808)
                {
                    // Both module types share one layout: column 4 visible and 6–11 collapsed,
                    // with 12, 13 and 45 left visible by the baseline.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.FiercelyDrive)
                {
                    // Column 21 is always visible for this main type.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[21].Visibility = Visibility.Visible;
                    // Example: AlarmType 5 shows 21, 24 and 26 and hides 25. AlarmType 2 shows 21
                    // and 25. AlarmType 0 or 8 shows only 21.
                    _dataGridColumns[24].Visibility = vm.AlarmType >= 4 &&
                                                      vm.AlarmType <= 7
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[25].Visibility = vm.AlarmType >= 1 &&
                                                      vm.AlarmType <= 3
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[26].Visibility = vm.AlarmType >= 4 &&
                                                      vm.AlarmType <= 7
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.HealthMonitoring)
                {
                    // Columns 12 and 13 are first made visible, then overridden a few lines below
                    // by the AlarmType 4 test. The later assignments decide the final state, so
                    // their order matters.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    // AlarmType 2 or 4 shows columns 22 and 23.
                    _dataGridColumns[22].Visibility =
                        vm.AlarmType == 2 ||
                        vm.AlarmType == 4
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    _dataGridColumns[23].Visibility =
                        vm.AlarmType == 2 ||
                        vm.AlarmType == 4
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    // AlarmType 4 switches the grid to a different layout: 12, 13 and 45 are
                    // hidden, and 34–42 are shown below. Example: AlarmType 2 gives 12, 13, 22, 23
                    // and 45 visible with 34–42 collapsed.
                    _dataGridColumns[12].Visibility = vm.AlarmType == 4
                        ? Visibility.Collapsed
                        : Visibility.Visible;
                    _dataGridColumns[13].Visibility = vm.AlarmType == 4
                        ? Visibility.Collapsed
                        : Visibility.Visible;
                    _dataGridColumns[45].Visibility = vm.AlarmType == 4
                        ? Visibility.Collapsed
                        : Visibility.Visible;

                    // Columns 34–42 are shown only for AlarmType 4; the assignment order 38 before
                    // 36 and 37 has no effect on the result.
                    _dataGridColumns[34].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[35].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[38].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[36].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[37].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[39].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[40].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[41].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                    _dataGridColumns[42].Visibility =
                        vm.AlarmType == 4 ? Visibility.Visible : Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.HeightLimit)
                {
                    // Column 30 is always visible here, and column 31 only for AlarmType 1.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[30].Visibility = Visibility.Visible;
                    _dataGridColumns[31].Visibility = vm.AlarmType == 1
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.WeightLimit)
                {
                    // Column 27 is always visible. AlarmType 1 adds 28, AlarmType 2 adds 29, and
                    // any other value shows neither.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[27].Visibility = Visibility.Visible;
                    _dataGridColumns[28].Visibility = vm.AlarmType == 1
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    _dataGridColumns[29].Visibility = vm.AlarmType == 2
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }
                else if (vm.MainType == (int)ModuleType.Key_word)
                {
                    // Columns 32 and 33 are shown regardless of AlarmType.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[12].Visibility = Visibility.Visible;
                    _dataGridColumns[13].Visibility = Visibility.Visible;
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[32].Visibility = Visibility.Visible;
                    _dataGridColumns[33].Visibility = Visibility.Visible;
                }
                else if (vm.MainType == 0)
                {
                    // MainType 0 is matched by its raw value rather than a ModuleType member. It
                    // gives the same layout as the Monitor and Jt808 branch.
                    ShowOrHideFaceRecognition(Visibility.Collapsed);
                    _dataGridColumns[4].Visibility = Visibility.Visible; // 坐席
                    _dataGridColumns[10].Visibility = Visibility.Collapsed;
                    _dataGridColumns[11].Visibility = Visibility.Collapsed;
                    _dataGridColumns[6].Visibility = Visibility.Collapsed; // 报警类型
                    _dataGridColumns[7].Visibility = _dataGridColumns[6].Visibility;
                    _dataGridColumns[8].Visibility = Visibility.Collapsed;
                    _dataGridColumns[9].Visibility = Visibility.Collapsed;
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets columns 14–17 together to the given visibility. These four indexes are changed
        /// nowhere else, so this is the only way the attach code and the query handler show or hide
        /// them.
        /// </summary>
        private void ShowOrHideFaceRecognition(Visibility visibility)
        {
            _dataGridColumns[14].Visibility = visibility;
            _dataGridColumns[15].Visibility = visibility;
            _dataGridColumns[16].Visibility = visibility;
            _dataGridColumns[17].Visibility = visibility;
        }
    }
}
