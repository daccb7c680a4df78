using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the send text dialog for the vehicles that support text to speech.
    /// </summary>
    public class ShowSendTextWindowEvent : PubSubEvent<List<VehicleNode>>
    {
    }
}
