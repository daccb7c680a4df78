using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Clears the marked cells of the motion detection grid.
    /// </summary>
    public class ClearGridCellEvent : PubSubEvent<string>
    {
    }
}
