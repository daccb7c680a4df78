// Stand-in for Managed DirectX DirectSound: the cursor of a buffer, moved by the clock at the format's byte rate, and its position notifications.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Microsoft.DirectX.DirectSound
{
    internal sealed class BufferClock : IDisposable
    {
        private readonly object _lock = new object();
        private readonly Stopwatch _watch = new Stopwatch();
        private readonly int _bytesPerSecond;
        private readonly int _blockAlign;
        private Timer _timer;
        private long _startBytes;
        private long _lastBytes;
        private Tuple<int, EventWaitHandle>[] _notifications = new Tuple<int, EventWaitHandle>[0];

        public BufferClock(WaveFormat format, int bufferBytes)
        {
            _bytesPerSecond = Math.Max(1, format.AverageBytesPerSecond);
            _blockAlign = Math.Max((short)1, format.BlockAlign);
            Data = new byte[Math.Max(0, bufferBytes)];
        }

        public byte[] Data { get; }

        public bool Running { get; private set; }

        public bool Looping { get; private set; }

        public void Start(bool looping)
        {
            lock (_lock)
            {
                if (Running)
                    return;
                Looping = looping;
                Running = true;
                _watch.Restart();
                _timer = new Timer(_ => Tick(), null, 10, 10);
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (!Running)
                    return;
                _startBytes = TotalBytes();
                _lastBytes = _startBytes;
                _watch.Reset();
                Running = false;
                _timer?.Dispose();
                _timer = null;
            }
        }

        public void SetNotifications(BufferPositionNotify[] positions, int count)
        {
            lock (_lock)
                _notifications = positions.Take(count).Select(p => Tuple.Create(p.Offset, Wrap(p.EventNotifyHandle))).ToArray();
        }

        public void Dispose()
        {
            Stop();
        }

        private long TotalBytes()
        {
            long bytes = _startBytes + (long)(_watch.Elapsed.TotalSeconds * _bytesPerSecond);
            return bytes - bytes % _blockAlign;
        }

        private void Tick()
        {
            bool stop = false;
            lock (_lock)
            {
                if (!Running || Data.Length == 0)
                    return;
                long total = TotalBytes();
                if (!Looping && total >= Data.Length)
                {
                    total = Data.Length;
                    stop = true;
                }
                // Signals each offset that the cursor passed since the last tick.
                foreach (var n in _notifications)
                    if (Passes(total, n.Item1) > Passes(_lastBytes, n.Item1))
                        n.Item2.Set();
                _lastBytes = total;
            }
            if (stop)
                Stop();
        }

        private long Passes(long totalBytes, int offset)
        {
            return totalBytes > offset ? (totalBytes - offset - 1) / Data.Length + 1 : 0;
        }

        private static EventWaitHandle Wrap(IntPtr handle)
        {
            var wrapper = new EventWaitHandle(false, EventResetMode.AutoReset);
            var own = wrapper.SafeWaitHandle;
            wrapper.SafeWaitHandle = new SafeWaitHandle(handle, false);
            own.Dispose();
            return wrapper;
        }
    }
}
