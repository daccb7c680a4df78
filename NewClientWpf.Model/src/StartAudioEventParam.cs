using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks to start or stop listening to a vehicle; EventCallback reports whether it succeeded.
    /// </summary>
    public class StartAudioEventParam
    {
        public VehicleNode Vehicle { get; set; }
        public bool StartAudio { get; set; }
        public Action<bool> EventCallback { get; set; }
    }
}
