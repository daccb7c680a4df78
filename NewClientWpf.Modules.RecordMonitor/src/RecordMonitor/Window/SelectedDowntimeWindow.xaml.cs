/*
 * Runs a draggable dialog for picking a time range and an export format for a device. The
 * constructor sets the controls from its flags and builds a SelectedDtViewModel as the
 * DataContext. For new .dat data it also decides from app configuration whether MP4 is offered.
 * The window closes itself when CloseEvent is published and shows any TipEvent message in its tip
 * label.
 */
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Modules.RecordMonitor.ViewModel;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Util;
using System.Windows.Forms;

namespace NewClientWpf.Modules.RecordMonitor.Window
{
    /// <summary>
    /// SelectedDowntimeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectedDowntimeWindow : BaseDialog
    {
        private IEventAggregator EventAggregator;
        private SubscriptionToken _closeEventToken;
        /// <summary>
        /// Reads back whatever DataContext holds, so DataContext must stay a SelectedDtViewModel or
        /// the cast throws.
        /// </summary>
        private SelectedDtViewModel Vm
        {
            get
            {
                return ((SelectedDtViewModel)this.DataContext);
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// DragMove needs the left button held down, which the left-button-down event guarantees
        /// here.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        public SelectedDowntimeWindow(string devId, int iMin, int iMax, bool CanModifyTime = true, bool anableModidyFormat = true, bool isNewDat = false, bool isAlarm = false)
        {
            InitializeComponent();

            // Only the pickers are disabled; the view model still receives its range through iMin
            // and iMax.
            if (CanModifyTime == false)
            {
                timeStart.IsEnabled = false;
                timeEnd.IsEnabled = false;
            }

            //判断如果是.dat，则导出格式为AVI。而MP4格式不能选择，仅.DAT也可以导出MP4格式。
            chkMp4.IsEnabled = anableModidyFormat;

            this.EventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            Vm = new SelectedDtViewModel(devId, iMin, iMax, isNewDat, isAlarm);
            // For new .dat data, MP4 is hidden unless the configured custom type string equals
            // TSG_tukey. For example, "TSG_tukey" shows it, and any other value hides it.
            // Otherwise ShowMp4 keeps whatever the view model set.
            if (isNewDat)
            {
                Vm.ShowMp4 = false;
                if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.TSG_tukey.ToString())
                {
                    Vm.ShowMp4 = true;
                }
            }

            //closed the windows
            _closeEventToken = EventAggregator.GetEvent<CloseEvent>().Subscribe(obj =>
            {
                // The close is queued onto the UI thread, because the event may be published from
                // another thread. Unlike the playback windows, there is no hide-then-delay step.
                DispatcherHelper.CheckBeginInvokeOnUI(() => Close());

            });
            Closed += (s, e) => EventAggregator.GetEvent<CloseEvent>().Unsubscribe(_closeEventToken);

            //show tip
            EventAggregator.GetEvent<TipEvent>().Subscribe(obj =>
             {
                 // The payload must be non-null, since its ToString result becomes the label text.
                 DispatcherHelper.CheckBeginInvokeOnUI(() => lbTip.Content = obj.ToString());
             });
        }

        /// <summary>
        /// A time picker wrote a new time to the view model, which re-checks the range at once.
        /// </summary>
        private void OnTimeChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // Publishes with a null payload, so subscribers must not read it.
            EventAggregator.GetEvent<TimeChangeEvent>().Publish(null);
        }
    }
}
