using System.Windows.Input;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;

namespace NewClientWpf.Modules.Video.ViewModel
{
    /// <summary>
    /// A subtitle shown over one live window by its decoder (OSD text at the top left). The text
    /// starts as the vehicle and channel of the window.
    /// </summary>
    public class SubtitleViewModel : ObservableBase
    {
        private readonly int _playHandle;
        private string _text;

        public SubtitleViewModel(int playHandle, string devId, int channel)
        {
            _playHandle = playHandle;
            var dev = DeviceManager.Instance.GetDevice(devId);
            _text = (string.IsNullOrEmpty(dev?.VechileNo) ? devId : dev.VechileNo) + " - " + CommonHelper.GetChannelName(dev, channel);
            ShowCommand = new DelegateCommand(OnShow);
        }

        public string Text { get => _text; set => Set(() => Text, ref _text, value); }

        public ICommand ShowCommand { get; }

        private void OnShow()
        {
            if (_playHandle != 0)
            {
                // OSD line 0, at the top left, in white (COLORREF 0x00BBGGRR).
                AvdecoderLIB.AVDEC_ShowOSDText(_playHandle, 0, Text ?? string.Empty, 0, 0, 0, 0x00FFFFFF);
            }
        }
    }
}
