using System;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// The superior platform's patrol push; the device tree sets its SuperiorPatrolViewModel. Only
    /// the window of the push whose CRC32 is published closes, so several can be open together.
    /// </summary>
    public partial class SuperiorPatrolView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public SuperiorPatrolView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseSuperiorPatrolWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += SuperiorPatrolView_Closed;
        }

        private void SuperiorPatrolView_Closed(object sender, EventArgs e)
        {
            Closed -= SuperiorPatrolView_Closed;
            _eventAggregator.GetEvent<CloseSuperiorPatrolWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(uint crc32)
        {
            if (DataContext is SuperiorPatrolViewModel vm && vm.ParamData.Crc32 == crc32)
            {
                Close();
            }
        }
    }
}
