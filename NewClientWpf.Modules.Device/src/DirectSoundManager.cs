using Microsoft.DirectX.DirectSound;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// The sound format of the talk-back audio, for playback of what the devices send.
    /// </summary>
    public static class DirectSoundManager
    {
        public static WaveFormat DefaultFormat => new DirectSoundWrite().CreateWaveFormat();
    }
}
