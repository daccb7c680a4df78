/*
 * Dialog that sets its DataContext to a new VoiceViewModel when constructed; the write-only
 * ViewModel property only assigns DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Video.ViewModel;

namespace NewClientWpf.Modules.Video.VidoeWindows
{
    /// <summary>
    /// VoiceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceWindow : BaseDialog
    {
        public VoiceViewModel ViewModel
        {
            set { DataContext = value; }
        }

        public VoiceWindow()
        {
            InitializeComponent();

            ViewModel = new VoiceViewModel();
        }
    }
}
