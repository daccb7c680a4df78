/*
 * Dialog that stays open until any publisher raises CloseVehicleSearchWindowEvent. The constructor
 * subscribes with a strong reference on the UI thread, the handler closes the window and gives
 * focus back to the main window, and the Closed handler unsubscribes by the saved token.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// VehicleSearchView.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleSearchView : BaseDialog
    {
        public VehicleSearchView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Loaded += VehicleSearchView_Loaded;
            Closed += VehicleSearchView_Closed;
           
            Subscribe();
        }

        #region 私有方法

        /// <summary>
        /// unscubsribe 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VehicleSearchView_Closed(object sender, EventArgs e)
        {
            // Closed fires however the window ends, so the strong subscription taken in Subscribe
            // is dropped in every case.
            _eventAggregator.GetEvent<CloseVehicleSearchWindowEvent>().Unsubscribe(_closeToken);
        }


        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // keepSubscriberReferenceAlive is true, so the aggregator keeps this window reachable
            // until the token is unsubscribed.
            _closeToken = _eventAggregator.GetEvent<CloseVehicleSearchWindowEvent>().Subscribe(p =>
            {
                Close();
                // The ?. skips focusing and activating when no main window is set.
                Application.Current.MainWindow?.Focus();
                Application.Current.MainWindow?.Activate();
            }, ThreadOption.UIThread, true);
        }

        private void VehicleSearchView_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        #endregion

        #region 私有字段

        /// <summary>
        /// 事件聚合
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 关闭事件token
        /// </summary>
        private SubscriptionToken _closeToken;

        #endregion

       
    }
}
