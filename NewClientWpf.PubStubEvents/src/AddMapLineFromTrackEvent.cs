using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A line marker the map inserted from a track, carrying its map and marker handles.
    /// </summary>
    public class AddMapLineFromTrackEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
