/*
 * Dialog that binds its view to an AVPropertyViewModel built for the given device id, and closes
 * itself when a CloseSelectDeviceEvent is published, whatever string that event carries.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AVProperty.xaml 的交互逻辑
    /// </summary>
    public partial class AVProperty : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        AVPropertyViewModel _model;
        public AVProperty(string DevId)
        {
            InitializeComponent();

            // Setting Model also sets DataContext, so the XAML bindings see the view model from
            // this point on.
            this.Model = new AVPropertyViewModel(DevId);
            
            
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The payload is ignored, so any publish of this event closes each open AVProperty
            // window.
            this._eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe((string data) =>
            {
                this.Close();
            });
        }
        /// <summary>
        /// 获取或设置viewmdoel
        /// </summary>
        private AVPropertyViewModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                this.DataContext = _model;
            }
        }

    }
}
