using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Sends the download address of a face photo library file to the chosen devices.
    /// </summary>
    public partial class FileUpload : BaseDialog
    {
        public FileUpload(string devId)
        {
            InitializeComponent();
            DataContext = new FileUploadViewModel(devId);
        }
    }
}
