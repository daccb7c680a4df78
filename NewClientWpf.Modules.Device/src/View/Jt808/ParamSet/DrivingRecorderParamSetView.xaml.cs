/*
 * Dialog for driving-recorder parameters that closes itself when a
 * CloseSetDrivingRecorderParamWindowEvent is published through the Prism event aggregator. The
 * constructor makes the subscription, and it is removed again when the window closes.
 */
using System;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808.ParamSet
{
    public partial class DrivingRecorderParamSetView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public DrivingRecorderParamSetView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The string payload is ignored. UIThread dispatch lets a publisher on any thread
            // close this window.
            _eventAggregator.GetEvent<CloseSetDrivingRecorderParamWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += DrivingRecorderParamSetView_Closed;
        }
        private void DrivingRecorderParamSetView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseSetDrivingRecorderParamWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
