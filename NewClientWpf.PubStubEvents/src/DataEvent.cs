using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Data exchanged between the record screens; DataObj.Module names the sender and Code the command.
    /// </summary>
    public class DataEvent : PubSubEvent<DataObj>
    {
    }
}
