/*
 * A dialog that closes itself whenever a CloseJt808ParamSettingWindowEvent is published on the
 * Prism event aggregator fetched from the service locator.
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
    /// JtParamSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class JtParamSettingView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public JtParamSettingView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // This call must come after the lookup above, since Subscribe uses the aggregator
            // field.
            Subscribe();
        }


        void Subscribe()
        {
            // The string payload is ignored, so any publish closes this window.
            _eventAggregator.GetEvent<CloseJt808ParamSettingWindowEvent>().Subscribe(str => {
                this.Close();
            });
        }
    }
}
