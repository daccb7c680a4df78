/*
 * A dialog that closes itself when a CloseSetEpidemicControlParamWindowEvent is published,
 * handling the event on the UI thread and removing its subscription once the window has closed.
 */
using NewClientWpf.Controls;
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.View.Jt808.ParamSet
{
    /// <summary>
    /// JtSetEpidemicControlParamView.xaml 的交互逻辑
    /// </summary>
    public partial class JtSetEpidemicControlParamView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public JtSetEpidemicControlParamView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Close works on the window, so the handler is marshalled to the dispatcher thread
            // whatever thread publishes.
            _eventAggregator.GetEvent<CloseSetEpidemicControlParamWindowEvent>()
                .Subscribe(OnCloseWindow,ThreadOption.UIThread); // 用于更新用户界面状态，且订阅者的执行速度不会影响触发事件发布的线程。
            this.Closed += JtSetEpidemicControlParamView_Closed;
        }

        private void JtSetEpidemicControlParamView_Closed(object sender, EventArgs e)
        {
            // Removes the handler so later publishes no longer reach this closed window.
            _eventAggregator.GetEvent<CloseSetEpidemicControlParamWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            this.Close();
        }
    }
}
