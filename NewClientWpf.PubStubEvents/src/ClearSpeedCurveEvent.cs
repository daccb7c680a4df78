using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Clears the speed and temperature curves of the track monitor.
    /// </summary>
    public class ClearSpeedCurveEvent : PubSubEvent<string>
    {
    }
}
