using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A track was searched; the track monitor shows its data and curves.
    /// </summary>
    public class SearchTrackEvent : PubSubEvent<SearchTrackEventParam>
    {
    }
}
