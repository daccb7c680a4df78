using Microsoft.DirectX.DirectSound;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// Builds the wave format of the talk-back audio: 8 kHz, 16-bit, mono PCM.
    /// </summary>
    public class DirectSoundWrite
    {
        public const int SamplesPerSecond = 8000;
        public const short BitsPerSample = 16;
        public const short Channels = 1;

        public WaveFormat CreateWaveFormat()
        {
            var blockAlign = (short)(Channels * BitsPerSample / 8);
            return new WaveFormat
            {
                FormatTag = WaveFormatTag.Pcm,
                Channels = Channels,
                SamplesPerSecond = SamplesPerSecond,
                BitsPerSample = BitsPerSample,
                BlockAlign = blockAlign,
                AverageBytesPerSecond = blockAlign * SamplesPerSecond
            };
        }
    }
}
