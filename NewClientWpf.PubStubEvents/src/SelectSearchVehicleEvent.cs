using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle chosen for a vehicle search box.
    /// </summary>
    public class SelectSearchVehicleEvent : PubSubEvent<SearchVehicleResultModel>
    {
    }
}
