using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle status mark (start, end or a record point of the track) to be put on the map.
    /// </summary>
    public class AddVehicleStatusToMap : PubSubEvent<MarkerJsonModel>
    {
    }
}
