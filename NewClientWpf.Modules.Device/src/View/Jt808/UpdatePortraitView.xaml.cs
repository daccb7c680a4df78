using System;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Dialog sending a driver portrait update to the checked devices; closed by its cancel
    /// command through CloseUpdatePortraitWindowEvent.
    /// </summary>
    public partial class UpdatePortraitView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public UpdatePortraitView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseUpdatePortraitWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += UpdatePortraitView_Closed;
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }

        private void UpdatePortraitView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseUpdatePortraitWindowEvent>().Unsubscribe(OnCloseWindow);
        }
    }
}
