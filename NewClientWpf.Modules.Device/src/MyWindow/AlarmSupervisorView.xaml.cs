/*
 * Alarm supervision dialog that closes only when a CloseAlarmSupervisorWindowEvent carries the
 * CRC32 of its own view model's parameter data, so several such windows can be open and each one
 * closes only for its own checksum. The event is delivered on the UI thread, and the subscription
 * is removed when the window closes.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AlarmSupervisorView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmSupervisorView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public AlarmSupervisorView()
        {
            InitializeComponent();
            this.Closed += AlarmSupervisorView_Closed;
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseAlarmSupervisorWindowEvent>().Subscribe(this.OnCloseWindow, ThreadOption.UIThread);
        }

        private void AlarmSupervisorView_Closed(object sender, EventArgs e)
        {
            // Unsubscribing stops the aggregator from calling back into a closed window. The
            // handler also detaches itself, so this cleanup runs once.
            _eventAggregator.GetEvent<CloseAlarmSupervisorWindowEvent>().Unsubscribe(this.OnCloseWindow);
            this.Closed -= AlarmSupervisorView_Closed;
        }

        private void OnCloseWindow(uint crc32)
        {
            // A DataContext of another type, or a different checksum, leaves the window open.
            // After closing, focus moves to the main window if there is one.
            if (this.DataContext is AlarmSupervisorViewModel child && child.ParamData.Crc32 == crc32)
            {
                try
                {
                    this.Close();
                    Application.Current.MainWindow?.Activate();
                }
                catch 
                {

                }
            }
        }
    }
}
