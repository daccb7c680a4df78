// Stand-in for Managed DirectX DirectSound: capture and playback buffers without a sound card. Capture holds silence; written playback data is kept in the buffer and not heard.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.DirectSound
{
    public class CaptureBuffer : IDisposable
    {
        internal readonly BufferClock Clock;

        public CaptureBuffer(CaptureBufferDescription description, Capture capture)
        {
            Clock = new BufferClock(description.Format, description.BufferBytes);
        }

        public void Start(bool looping) => Clock.Start(looping);

        public void Stop() => Clock.Stop();

        public object Read(int bufferStartingLocation, Type returnedDataType, LockFlag flag, params int[] ranks)
        {
            int elementSize = Marshal.SizeOf(returnedDataType);
            int count = ranks.Length > 0 ? ranks[0] : (Clock.Data.Length - bufferStartingLocation) / elementSize;
            var result = Array.CreateInstance(returnedDataType, count);
            // The buffer wraps like a ring: a read past its end continues at its start.
            var bytes = new byte[count * elementSize];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Clock.Data[(bufferStartingLocation + i) % Clock.Data.Length];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        public void Dispose() => Clock.Dispose();
    }

    public class SecondaryBuffer : IDisposable
    {
        internal readonly BufferClock Clock;

        public SecondaryBuffer(BufferDescription description, Device device)
        {
            Clock = new BufferClock(description.Format, description.BufferBytes);
        }

        public BufferStatus Status => new BufferStatus { Playing = Clock.Running };

        public void Write(int bufferStartingLocation, Array data, LockFlag flag)
        {
            var bytes = new byte[Buffer.ByteLength(data)];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            for (int i = 0; i < bytes.Length && Clock.Data.Length > 0; i++)
                Clock.Data[(bufferStartingLocation + i) % Clock.Data.Length] = bytes[i];
        }

        public void Play(int priority, BufferPlayFlags flags) => Clock.Start(flags.HasFlag(BufferPlayFlags.Looping));

        public void Stop() => Clock.Stop();

        public void Dispose() => Clock.Dispose();
    }

    public class Notify : IDisposable
    {
        private readonly BufferClock _clock;

        public Notify(CaptureBuffer buffer)
        {
            _clock = buffer.Clock;
        }

        public void SetNotificationPositions(BufferPositionNotify[] positions, int numberOfNotifications) => _clock.SetNotifications(positions, numberOfNotifications);

        public void Dispose()
        {
        }
    }
}
