// Stand-in for Managed DirectX DirectSound: the formats, flags and descriptions of its buffers.
using System;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Priority = 2
    }

    public enum WaveFormatTag : short
    {
        Pcm = 1
    }

    [Flags]
    public enum LockFlag
    {
        None = 0
    }

    [Flags]
    public enum BufferPlayFlags
    {
        Looping = 1
    }

    public struct WaveFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public short Channels { get; set; }
        public int SamplesPerSecond { get; set; }
        public int AverageBytesPerSecond { get; set; }
        public short BlockAlign { get; set; }
        public short BitsPerSample { get; set; }
    }

    public struct BufferPositionNotify
    {
        public int Offset { get; set; }
        public IntPtr EventNotifyHandle { get; set; }
    }

    public class BufferDescription
    {
        public BufferDescription(WaveFormat format)
        {
            Format = format;
        }

        public WaveFormat Format { get; set; }
        public int BufferBytes { get; set; }
        public bool GlobalFocus { get; set; }
        public bool CanGetCurrentPosition { get; set; }
    }

    public class CaptureBufferDescription
    {
        public WaveFormat Format { get; set; }
        public int BufferBytes { get; set; }
    }

    public class BufferStatus
    {
        public bool Playing { get; internal set; }
    }
}
