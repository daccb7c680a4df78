/*
 * Opens and closes the application's dialog windows in response to Prism event-aggregator events.
 * Initialize subscribes every handler on the UI thread and UnInitialize removes the same
 * subscriptions, so the two calls are meant to pair. Show handlers first close any tracked window
 * of the same type, then create a new window with a new or supplied view model, give it the main
 * window as owner, record it in _dialogs and show it modally. The matching close events remove
 * windows of that type through Close<T>. Warning popups and tips are shown without being tracked.
 */
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.View;
using MIVOMEX.ParamSet.ViewModel;
using log4net;
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MIVOMEX.ParamSet
{
    internal class PopWindowManager
    {
        /// <summary>
        /// The constructor resolves the event aggregator and logger from the service locator, so
        /// the locator must be configured before Instance is first used.
        /// </summary>
        public static readonly PopWindowManager Instance = new PopWindowManager();

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Windows opened by the show handlers; entries are removed only by Close&lt;T&gt;, so a
        /// window the user closes directly stays listed until the next close or show for its type.
        /// </summary>
        private readonly List<System.Windows.Window> _dialogs = new List<System.Windows.Window>();
        private readonly ILog _logger;

        private PopWindowManager()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _logger = ServiceLocator.Current.GetInstance<ILog>();
        }
        public void Initialize()
        {
            // ThreadOption.UIThread makes Prism invoke each handler on the UI thread, which WPF
            // needs for creating and showing windows.
            _eventAggregator.GetEvent<MIVOMEX.Framework.Event.ShowTipEvent>().Subscribe(OnShowTip, ThreadOption.UIThread);
            _eventAggregator.GetEvent<MIVOMEX.Framework.Event.ShowPopupEvent>().Subscribe(OnShowPopUpWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowUserSettingEvent>().Subscribe(OnShowUserSettingWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseUserSettingEvent>().Subscribe(OnCloseUserSettingWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>().Subscribe(OnCloseShell, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Subscribe(OnCloseSaveToMultiWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>().Subscribe(OnShowSaveToMultiWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Subscribe(OnShowSelectDeviceWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ShowAddIpcWindowEvent>().Subscribe(OnShowAddIpcWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseAddIpcWindowEvent>().Subscribe(OnCloseAddIpcWindow, ThreadOption.UIThread);
        }

        private void OnCloseAddIpcWindow(string obj)
        {
            this.Close<AddIpcView>();
        }

        private void OnShowAddIpcWindow(List<IpcCameraModel>p)
        {
            if (p==null)
            {
                return;
            }
            // Closing earlier instances first leaves at most one tracked window of this type.
            this.Close<AddIpcView>();
            var dialog = new AddIpcView();
            dialog.DataContext = new AddIpcViewModel(p);
            dialog.Owner = Application.Current.MainWindow;
            _dialogs.Add(dialog);
            // ShowDialog blocks until the window is closed, so this handler returns only after the
            // dialog ends.
            dialog.ShowDialog();
        }

        private void OnShowSaveToMultiWindow(Tuple<object, List<SavingDeviceModel>,string,string, System.Text.Encoding,string> p)
        {
            // A null payload or an empty device list opens nothing.
            if (p==null || p.Item2.Count ==0)
            {
                return;
            }

            this.Close<VehicleSettingSaveToMultiView>();            
            var dialog = new VehicleSettingSaveToMultiView();
            dialog.DataContext = new VehicleSettingSaveToMultiViewModel()
            {
                ParamBases =p.Item1 as List<MIVOMEX.ParamSet.ViewModel.ParamBaseViewModel>,

                SavingDevices = new System.Collections.ObjectModel.ObservableCollection<SavingDeviceModel>(p.Item2),
                AllParamsSettingCfgStr=p.Item3,
                ParamSourceDevId=p.Item4,
                SaveEncoding=p.Item5,
                VerInfo = p.Item6
            };
            dialog.Owner = Application.Current.MainWindow;            
            _dialogs.Add(dialog);
            dialog.ShowDialog();
            // After the modal dialog closes, the main window is activated again to bring it back
            // to the front.
            Application.Current.MainWindow?.Activate();
        }
        private void OnShowSelectDeviceWindow(ShowSelectDeviceEventParam p)
        {
            if (p == null)
            {
                return;
            }

            this.Close<SelectDeviceView>();          
            var dialog = new SelectDeviceView();
            dialog.DataContext = new SelectDeviceViewModel(p.IsSupportCheck,
              p.ShowChannels, p.SelectBothDeviceAndChannel,
              p.DefSelectDev, p.IsOnlyShowOnline, p.FilterDevType, p.SelectChannelsOnly)
            {
                SelectDeviceCallback = p.Callback
            };
            dialog.Owner = Application.Current.MainWindow;
            _dialogs.Add(dialog);
            dialog.ShowDialog();
        }

        private void OnCloseSaveToMultiWindow(string p)
        {
            this.Close<VehicleSettingSaveToMultiView>();           
        }

        private void OnCloseShell(string p)
        {
            // This close event closes the main window rather than a tracked dialog.
            Application.Current.MainWindow?.Close();
        }


        private void Close<T>() where T : System.Windows.Window
        {
            // ToList takes a snapshot first, since removing from _dialogs while enumerating the
            // lazy OfType query would throw InvalidOperationException.
            var Dialogs = _dialogs.OfType<T>();
            Dialogs?.ToList().ForEach(w =>
            {
                // A failing Close is logged and the window is still removed from the list, so one
                // bad window does not stop the rest.
                try
                {
                    w.Close();
                }
                catch (Exception e)
                {
                    _logger.Error(e.Message, e);
                }

                _dialogs.Remove(w);
            });
        }

        private void OnCloseUserSettingWindow(string p)
        {
            this.Close<UserSettingView>();
        }

        private void OnShowUserSettingWindow(object vm)
        {
            this.Close<UserSettingView>();
            var dialog = new UserSettingView
            {
                DataContext = vm
            };
            dialog.Owner = Application.Current.MainWindow;          
            _dialogs.Add(dialog);
            dialog.Focus();
            dialog.Activate();
            dialog.ShowDialog();
        }
        /// <summary>
        /// Owner is set only when a main window exists, so popups can still open before the shell
        /// is shown.
        /// </summary>
        private void ShowDialog(System.Windows.Window dialog, object vm)
        {
            dialog.DataContext = vm;
            if (Application.Current.MainWindow != null)
            {
                dialog.Owner = Application.Current.MainWindow;
            }
            dialog.Activate();
            dialog.Focus();
            dialog.ShowDialog();
        }
        private void OnShowPopUpWindow(MIVOMEX.Framework.Model.PopupWindowModel model)
        {
            // Only warning and user-custom types are shown, both in the same WarningView; any
            // other WindowType is ignored, and these windows are not added to _dialogs.
            switch (model.WindowType)
            {
                case (int)MIVOMEX.Framework.PopupWindowType.WarningWindow:
                case (int)MIVOMEX.Framework.PopupWindowType.UserCustom:
                    ShowDialog(new Framework.View.WarningView(), model.Vm);
                    break;
                default:
                    break;
            }
        }

        private void OnShowTip(Framework.ViewModel.TipWindowViewModel vm)
        {
            try
            {
                // Tips go through TipWindow.Show with the view model rather than ShowDialog, and
                // any error while creating or showing one is logged instead of reaching the event
                // publisher.
                var dialog = new Framework.View.TipWindow();

                if (Application.Current.MainWindow != null)
                {
                    dialog.Owner = Application.Current.MainWindow;
                }

                dialog.Show(vm);
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Unsubscribe needs the same handler methods that Initialize registered.
        /// </summary>
        public void UnInitialize()
        {
            _eventAggregator.GetEvent<MIVOMEX.Framework.Event.ShowTipEvent>().Unsubscribe(OnShowTip);
            _eventAggregator.GetEvent<MIVOMEX.Framework.Event.ShowPopupEvent>().Unsubscribe(OnShowPopUpWindow);
            _eventAggregator.GetEvent<ShowUserSettingEvent>().Unsubscribe(OnShowUserSettingWindow);
            _eventAggregator.GetEvent<CloseUserSettingEvent>().Unsubscribe(OnCloseUserSettingWindow);
            _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>().Unsubscribe(OnCloseShell);
            _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>().Unsubscribe(OnShowSaveToMultiWindow);
            _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Unsubscribe(OnCloseSaveToMultiWindow);
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Unsubscribe(OnShowSelectDeviceWindow);
            _eventAggregator.GetEvent<ShowAddIpcWindowEvent>().Unsubscribe(OnShowAddIpcWindow);
            _eventAggregator.GetEvent<CloseAddIpcWindowEvent>().Unsubscribe(OnCloseAddIpcWindow);
        }
    }
}
