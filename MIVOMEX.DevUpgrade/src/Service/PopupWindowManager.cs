using MIVOMEX.DevUpgrade.Controls;
using MIVOMEX.DevUpgrade.Events;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.View;
using MIVOMEX.DevUpgrade.ViewModel;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using log4net;
using CommonServiceLocator;
using Microsoft.Win32;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MIVOMEX.DevUpgrade.Service
{
    /// <summary>
    /// Opens and closes the tool's dialogs in answer to the show/close events, on the UI thread.
    /// Initialize runs from Bootstrapper.Run, UnInitialize from App.OnExit.
    /// </summary>
    public class PopupWindowManager
    {
        public static readonly PopupWindowManager Instance = new PopupWindowManager();

        private readonly List<Window> _dialogs = new List<Window>();
        private IEventAggregator _eventAggregator;
        private ILog _logger;

        private PopupWindowManager()
        {
        }

        public void Initialize()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _logger = ServiceLocator.Current.GetInstance<ILog>();
            _eventAggregator.GetEvent<ShowTipEvent>().Subscribe(OnShowTip, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowPopupEvent>().Subscribe(OnShowPopUpWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ExportDataEvent>().Subscribe(OnExport, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Subscribe(OnShowSelectDeviceWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowUploadFileWindowEvent>().Subscribe(OnShowUploadFileWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseUploadUpgradeFileWindowEvent>().Subscribe(OnCloseUploadFileWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowUpgradeTaskListEvent>().Subscribe(OnShowUpgradeTaskList, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowQueryAiModuleVersionEvent>().Subscribe(OnShowQueryAiModuleVersion, ThreadOption.UIThread);
        }

        public void UnInitialize()
        {
            // Nothing was subscribed when the process exits before Run.
            if (_eventAggregator == null)
                return;
            _eventAggregator.GetEvent<ShowTipEvent>().Unsubscribe(OnShowTip);
            _eventAggregator.GetEvent<ShowPopupEvent>().Unsubscribe(OnShowPopUpWindow);
            _eventAggregator.GetEvent<ExportDataEvent>().Unsubscribe(OnExport);
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Unsubscribe(OnShowSelectDeviceWindow);
            _eventAggregator.GetEvent<ShowUploadFileWindowEvent>().Unsubscribe(OnShowUploadFileWindow);
            _eventAggregator.GetEvent<CloseUploadUpgradeFileWindowEvent>().Unsubscribe(OnCloseUploadFileWindow);
            _eventAggregator.GetEvent<ShowUpgradeTaskListEvent>().Unsubscribe(OnShowUpgradeTaskList);
            _eventAggregator.GetEvent<ShowQueryAiModuleVersionEvent>().Unsubscribe(OnShowQueryAiModuleVersion);
        }

        private void OnShowSelectDeviceWindow(ShowSelectDeviceEventParam p)
        {
            if (p == null)
                return;
            ShowDialog(new SelectDeviceView(), new SelectDeviceViewModel(p.IsSupportCheck, false,
                defSelectDev: p.DefSelectDev, showTaslLevel: p.ShowTaskLevel)
            {
                SelectLevelCallback = p.CallbackEx
            });
        }

        private void OnShowUploadFileWindow(string p)
        {
            ShowDialog(new UploadFileView(), new UploadFileViewModel());
        }

        private void OnCloseUploadFileWindow(string p)
        {
            Close<UploadFileView>();
        }

        private void OnShowUpgradeTaskList(UpgradeFileViewModel file)
        {
            if (file != null)
                ShowDialog(new UpgradeTaskListView(), new UpgradeTaskListViewModel(file));
        }

        private void OnShowQueryAiModuleVersion(UpgradeFileViewModel file)
        {
            if (file != null)
                ShowDialog(new QueryAiModuleVersionInfoView(), new QueryAiModuleVersionInfoViewModel(file));
        }

        /// <summary>
        /// Keeps one dialog per type: an earlier one of the same type is closed first.
        /// </summary>
        private void ShowDialog(Window dialog, object vm)
        {
            Close(dialog.GetType());
            dialog.DataContext = vm;
            if (Application.Current.MainWindow != null && Application.Current.MainWindow != dialog)
                dialog.Owner = Application.Current.MainWindow;
            _dialogs.Add(dialog);
            dialog.Closed += (s, e) => _dialogs.Remove(dialog);
            dialog.ShowDialog();
        }

        private void Close<T>() where T : Window
        {
            Close(typeof(T));
        }

        private void Close(Type type)
        {
            _dialogs.Where(w => w.GetType() == type).ToList().ForEach(w =>
            {
                _dialogs.Remove(w);
                try
                {
                    w.Close();
                }
                catch (Exception e)
                {
                    _logger.Error(e.Message, e);
                }
            });
        }

        private void OnShowPopUpWindow(PopupWindowModel model)
        {
            var dialog = new Framework.View.WarningView { DataContext = model.Vm };
            if (Application.Current.MainWindow != null)
                dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();
        }

        private void OnShowTip(TipWindowViewModel vm)
        {
            try
            {
                var dialog = new Framework.View.TipWindow();
                if (Application.Current.MainWindow != null)
                    dialog.Owner = Application.Current.MainWindow;
                dialog.Show(vm);
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
            }
        }

        private void OnExport(ExportModel p)
        {
            var saveFileDialog = new SaveFileDialog { Filter = "xls files(*.xls)|*.xls", FileName = p.FileName };
            if (saveFileDialog.ShowDialog() != true)
                return;
            try
            {
                ExcelHelper.ExportExcel(p.Data, saveFileDialog.FileName);
                OnShowTip(new TipWindowViewModel { Message = ResourceHelper.FindKey("ExportSuccess") });
            }
            catch (Exception ex)
            {
                _logger.Error("export failed", ex);
                OnShowTip(new TipWindowViewModel { Message = ResourceHelper.FindKey("ExportFailed") });
            }
        }
    }
}
