/*
 * Talk-back group dialog that uses the supplied view model, or a new one in AddGroup mode for
 * devId when none is given, and closes itself when CloseAddTalkBackGroupEvent is published.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AddTalkBackGroup.xaml 的交互逻辑
    /// </summary>
    public partial class AddTalkBackGroup : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public AddTalkBackGroup(AddTalkBackGroupViewModel model = null, string devId = "")
        {
            InitializeComponent();
            if (model == null)
                this.DataContext = new AddTalkBackGroupViewModel(OperatorTalkBackGroup.AddGroup, devId);
            else
                this.DataContext = model;
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._eventAggregator.GetEvent<CloseAddTalkBackGroupEvent>().Subscribe((int data) =>
            {
                // Hide removes the window from view at once. The actual Close waits for a 100 ms
                // sleep on a pool task and is then handed back through DispatcherHelper, because a
                // WPF window may only be closed on the thread that owns it.
                Hide();
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(100);
                    DispatcherHelper.CheckBeginInvokeOnUI(() => {
                        this.Close();
                    });
                });
            });
        }
    }
}
