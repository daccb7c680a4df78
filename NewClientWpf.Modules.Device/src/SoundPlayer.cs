using Microsoft.DirectX.DirectSound;
using System;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// Plays received sound: the data is written one after another into a looping buffer of one
    /// second, which starts playing with the first write.
    /// </summary>
    public class SoundPlayer
    {
        private readonly object _lock = new object();
        private readonly int _bufferSize;
        private Microsoft.DirectX.DirectSound.Device _device;
        private SecondaryBuffer _buffer;
        private int _writeOffset;

        public SoundPlayer(IntPtr owner, WaveFormat format)
        {
            _bufferSize = Math.Max((int)format.BlockAlign, format.AverageBytesPerSecond);
            _device = new Microsoft.DirectX.DirectSound.Device();
            _device.SetCooperativeLevel(owner, CooperativeLevel.Priority);
            _buffer = new SecondaryBuffer(new BufferDescription(format)
            {
                BufferBytes = _bufferSize,
                GlobalFocus = true,
                CanGetCurrentPosition = true
            }, _device);
        }

        public void Write(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            lock (_lock)
            {
                if (_buffer == null)
                {
                    return;
                }
                _buffer.Write(_writeOffset, data, LockFlag.None);
                _writeOffset = (_writeOffset + data.Length) % _bufferSize;
                if (!_buffer.Status.Playing)
                {
                    _buffer.Play(0, BufferPlayFlags.Looping);
                }
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_buffer == null)
                {
                    return;
                }
                _buffer.Stop();
                _buffer.Dispose();
                _buffer = null;
                _device.Dispose();
                _device = null;
            }
        }
    }
}
