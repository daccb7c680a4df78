/*
 * Device fence management dialog bound to a DeviceFenceManageViewModel for one device id, plus a
 * small Freezable that holds one bindable object in Data.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// DeviceFenceManage.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceFenceManage : BaseDialog
    {
        DeviceFenceManageViewModel VM
        {
            set { DataContext = value; }
        }
        public DeviceFenceManage(string devId)
        {
            InitializeComponent();
            VM = new DeviceFenceManageViewModel(devId);
        }
    }
    /// <summary>
    /// Deriving from Freezable lets an instance declared as a resource take part in data binding,
    /// so Data can pass a bound value to elements outside the visual tree.
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable needs this factory to create new instances when it is cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get
            {
                return GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
    }
}
