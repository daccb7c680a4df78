using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A marker the add-marker dialog saved; the area setting screens add it to their lists.
    /// </summary>
    public class AddMarkerToMyMap : PubSubEvent<MarkerModel>
    {
    }
}
