/*
 * Hosts the vehicle parameter settings dialog and opens or closes related windows in response to
 * Prism events. The constructor sets a new VehicleSettingViewModel as DataContext, resolves the
 * shared event aggregator and subscribes three handlers that run on the UI thread with strong
 * references. The handlers open a user-settings dialog, close this window and refocus the main
 * window, or open a save-to-multiple-devices dialog. Closing the window removes all three
 * subscriptions through their stored tokens.
 */
using NewClientWpf.Modules.Device.View.ParamConfig;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Modules.Device.ViewModel.ParamConfig;
using NewClientWpf.PubStubEvents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Controls;
using System.Windows.Controls.Primitives;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// VehicleSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleSettingView : BaseDialog
    {

        #region 参数

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Subscription tokens are kept so the Closed handler can unsubscribe; the subscriptions
        /// keep strong references, so without this the handlers would stay registered after the
        /// window closes.
        /// </summary>
        private SubscriptionToken _closeToken;

        private SubscriptionToken _showToken;

        private SubscriptionToken _showVehicleSettingSaveToMultiViewToken;

        #endregion

        #region ctor

        public VehicleSettingView()
        {
            this.InitializeComponent();
            // Closed is hooked in the constructor, so every window that subscribes also
            // unsubscribes when it closes.
            this.Closed += VehicleSettingView_Closed;
            this.DataContext = new VehicleSettingViewModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Must run after _eventAggregator is assigned, since Subscribe uses it.
            Subscribe();
        }

        //订阅事件token
        private void Subscribe()
        {
            _showToken = _eventAggregator.GetEvent<ShowUserSettingEvent>()
               .Subscribe((p) => {
                   // The event payload becomes the dialog's DataContext, and setting Owner keeps
                   // the dialog above this window.
                   var dlg = new UserSettingView()
                   {
                       DataContext = p,
                       Owner = this
                   };
                   dlg.Focus();
                   dlg.Activate();
                   dlg.ShowDialog();
               }, ThreadOption.UIThread, true);

            _closeToken = _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>()
                .Subscribe((p) =>
                {
                    // Closing raises Closed, which removes all three subscriptions.
                    this.Close();
                    //自动获取焦点
                    Application.Current.MainWindow?.Focus();
                    Application.Current.MainWindow?.Activate();
                }, ThreadOption.UIThread, true);
            _showVehicleSettingSaveToMultiViewToken = _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>()
               .Subscribe((p) => {
                   // A null payload or an empty device list in Item2 shows no dialog.
                   if (p == null || p.Item2.Count == 0) return;
                   var dlg = new VehicleSettingSaveToMultiView();
                   dlg.DataContext = new VehicleSettingSaveToMultiViewModel
                   {
                       ParamBases = p.Item1 as List<ParamBaseViewModel>,
                       SavingDevices = new ObservableCollection<SavingDeviceModel>(p.Item2),
                       AllParamsSettingCfgStr = p.Item3,
                       ParamSourceDevId = p.Item4
                   };
                   dlg.Owner = this;
                   dlg.ShowDialog();

                   //When call ShowDialog() on this window, it normally activates this window as well.
                   if (this != null)
                   {
                       // Reactivates this window after the modal child closes.
                       this.Activate();
                   }
               }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// 窗体关闭时取消事件订阅
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VehicleSettingView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<ShowUserSettingEvent>().Unsubscribe(_showToken);
            _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>().Unsubscribe(_showVehicleSettingSaveToMultiViewToken);
        }

        #endregion
    }
}
