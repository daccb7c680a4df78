/*
 * Dialog that closes itself when another part of the program publishes
 * CloseJt808DelAreaAndLineWindowEvent, with the event aggregator taken from the service locator
 * and subscribed in the constructor.
 */
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using CommonServiceLocator;
using System.Windows;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// Interaction logic for DeleteAreaAndLinesView.xaml
    /// </summary>
    public partial class DeleteAreaAndLinesView : BaseDialog
    {
        private IEventAggregator _eventAggregator = null;

        public DeleteAreaAndLinesView()
        {
            InitializeComponent();

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            Subscribe();
        }

        private void Subscribe()
        {
            //被动关闭对话窗口通知
            _eventAggregator.GetEvent<CloseJt808DelAreaAndLineWindowEvent>().Subscribe(this.OnClose, ThreadOption.UIThread);
        }

        private void OnClose(string p)
        {
            this.Close();
            // Unsubscribing after closing stops a later publish of the same event from reaching
            // this closed dialog; the string payload is ignored.
            _eventAggregator.GetEvent<CloseJt808DelAreaAndLineWindowEvent>().Unsubscribe(this.OnClose);
        }
    }
}
