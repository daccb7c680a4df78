/*
 * Dialog whose DataContext is a VideoScreenSetViewModel built from the play handle given to the
 * constructor; the write-only ViewModel property only sets DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Video.ViewModel;

namespace NewClientWpf.Modules.Video.VidoeWindows
{
    /// <summary>
    /// VideoScreenSetWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VideoScreenSetWindow : BaseDialog
    {
        public VideoScreenSetViewModel ViewModel
        {
            set { DataContext = value; }
        }

        public VideoScreenSetWindow(int playHandle)
        {
            InitializeComponent();

            ViewModel = new VideoScreenSetViewModel(playHandle);
        }
    }
}
