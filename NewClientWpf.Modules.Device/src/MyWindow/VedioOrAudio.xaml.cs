using NewClientWpf.Controls;
using System.Windows;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Asks what a JT/T 1078 live view opens: PlayType 0 audio and video, 1 video only; -1 when
    /// the window is closed without a choice.
    /// </summary>
    public partial class VedioOrAudio : BaseDialog
    {
        public VedioOrAudio()
        {
            InitializeComponent();
        }

        public int PlayType { get; private set; } = -1;

        private void AudioAndVideo_Click(object sender, RoutedEventArgs e)
        {
            PlayType = 0;
            Close();
        }

        private void VideoOnly_Click(object sender, RoutedEventArgs e)
        {
            PlayType = 1;
            Close();
        }
    }
}
