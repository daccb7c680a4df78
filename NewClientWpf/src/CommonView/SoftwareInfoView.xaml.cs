using System.Reflection;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Model;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// The about window: the version of this client and of the server it is logged in to.
    /// </summary>
    public partial class SoftwareInfoView : BaseDialog
    {
        public SoftwareInfoView()
        {
            InitializeComponent();
            clientVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            serverVersion.Text = ServiceLocator.Current.GetInstance<AppGlobalData>().AppVersion.ToString();
        }
    }
}
