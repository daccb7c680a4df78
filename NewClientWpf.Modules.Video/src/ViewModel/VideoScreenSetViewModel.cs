using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Video.ViewModel
{
    /// <summary>
    /// Picture settings of one live window: brightness, contrast, tone (hue) and saturation of
    /// its decoder, read from the decoder when the window opens and applied at each change.
    /// </summary>
    public class VideoScreenSetViewModel : ObservableBase
    {
        private readonly int _playHandle;
        private int _brightness;
        private int _contrast;
        private int _tone;
        private int _saturation;

        public VideoScreenSetViewModel(int playHandle)
        {
            _playHandle = playHandle;
            if (_playHandle != 0)
            {
                AvdecoderLIB.AVDEC_GetColorParams(_playHandle, ref _brightness, ref _contrast, ref _saturation, ref _tone);
            }
        }

        public int Brightness { get => _brightness; set { if (Set(() => Brightness, ref _brightness, value)) Apply(); } }
        public int Contrast { get => _contrast; set { if (Set(() => Contrast, ref _contrast, value)) Apply(); } }
        public int Tone { get => _tone; set { if (Set(() => Tone, ref _tone, value)) Apply(); } }
        public int Saturation { get => _saturation; set { if (Set(() => Saturation, ref _saturation, value)) Apply(); } }

        private void Apply()
        {
            if (_playHandle != 0)
            {
                AvdecoderLIB.AVDEC_SetColorParams(_playHandle, _brightness, _contrast, _saturation, _tone, false);
            }
        }
    }
}
