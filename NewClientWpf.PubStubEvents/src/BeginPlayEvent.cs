using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Track playback starts or resumes.
    /// </summary>
    public class BeginPlayEvent : PubSubEvent<bool>
    {
    }
}
