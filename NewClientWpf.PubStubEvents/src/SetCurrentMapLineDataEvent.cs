using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The line marker that the track screen sends to the map.
    /// </summary>
    public class SetCurrentMapLineDataEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
