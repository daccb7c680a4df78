using Microsoft.DirectX.DirectSound;
using System;
using System.Threading;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// Records the microphone in a looping capture buffer and hands each filled part of it on
    /// through BufferData. OnHasMicrophone tells on Start whether a capture device exists.
    /// </summary>
    public class CaptureSound
    {
        /// <summary>
        /// Parts of the capture buffer; each is handed on as soon as the cursor has passed it.
        /// </summary>
        private const int NotifyCount = 16;

        private readonly WaveFormat _format;
        private readonly int _notifySize;
        private readonly int _bufferSize;
        private readonly object _lock = new object();
        private Capture _capture;
        private CaptureBuffer _buffer;
        private Notify _notify;
        private AutoResetEvent[] _events;
        private Thread _thread;
        private volatile bool _capturing;
        private int _nextOffset;

        public CaptureSound(WaveFormat format)
        {
            _format = format;
            // One part holds 1/25 s of sound, whole samples only.
            var align = Math.Max(1, (int)format.BlockAlign);
            _notifySize = Math.Max(align, format.AverageBytesPerSecond / 25 / align * align);
            _bufferSize = _notifySize * NotifyCount;
        }

        public event EventHandler<DirectSoundBufferDataEventArgs> BufferData;

        public event Action<bool> OnHasMicrophone;

        public void Start()
        {
            lock (_lock)
            {
                if (_capturing)
                {
                    return;
                }
                if (new CaptureDevicesCollection().Count == 0)
                {
                    OnHasMicrophone?.Invoke(false);
                    return;
                }
                if (_buffer == null)
                {
                    _capture = new Capture();
                    _buffer = new CaptureBuffer(new CaptureBufferDescription { Format = _format, BufferBytes = _bufferSize }, _capture);
                    _events = new AutoResetEvent[NotifyCount + 1];
                    var positions = new BufferPositionNotify[NotifyCount];
                    for (int i = 0; i < NotifyCount; i++)
                    {
                        _events[i] = new AutoResetEvent(false);
                        positions[i] = new BufferPositionNotify
                        {
                            Offset = _notifySize * (i + 1) - 1,
                            EventNotifyHandle = _events[i].SafeWaitHandle.DangerousGetHandle()
                        };
                    }
                    // The last event only wakes the reading thread when capture stops.
                    _events[NotifyCount] = new AutoResetEvent(false);
                    _notify = new Notify(_buffer);
                    _notify.SetNotificationPositions(positions, NotifyCount);
                }
                _nextOffset = 0;
                _capturing = true;
                _buffer.Start(true);
                _thread = new Thread(ReadLoop) { IsBackground = true, Name = "CaptureSound" };
                _thread.Start();
            }
            OnHasMicrophone?.Invoke(true);
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (!_capturing)
                {
                    return;
                }
                _capturing = false;
                _buffer.Stop();
                _events[NotifyCount].Set();
            }
        }

        private void ReadLoop()
        {
            while (_capturing)
            {
                var index = WaitHandle.WaitAny(_events);
                if (!_capturing || index == NotifyCount)
                {
                    break;
                }
                // Each signal means the part at the read offset is complete; parts are read in
                // order round the ring.
                var data = (byte[])_buffer.Read(_nextOffset, typeof(byte), LockFlag.None, _notifySize);
                _nextOffset = (_nextOffset + _notifySize) % _bufferSize;
                BufferData?.Invoke(this, new DirectSoundBufferDataEventArgs { Data = data });
            }
        }

        public class DirectSoundBufferDataEventArgs : EventArgs
        {
            public byte[] Data { get; set; }
        }
    }
}
