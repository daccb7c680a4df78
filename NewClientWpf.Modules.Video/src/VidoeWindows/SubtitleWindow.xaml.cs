/*
 * Dialog whose DataContext is a SubtitleViewModel built from the play handle, device ID and
 * channel given to the constructor; the write-only ViewModel property only sets DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Video.ViewModel;

namespace NewClientWpf.Modules.Video.VidoeWindows
{
    /// <summary>
    /// SubtitleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SubtitleWindow : BaseDialog
    {
        public SubtitleViewModel ViewModel
        {
            set { DataContext = value; }
        }

        public SubtitleWindow(int playHandle, int channel, string devId)
        {
            InitializeComponent();

            ViewModel = new SubtitleViewModel(playHandle, devId, channel);
        }
    }
}
