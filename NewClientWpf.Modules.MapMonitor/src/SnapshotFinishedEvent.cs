/*
 * Prism event published when a snapshot job ends; its bool reopens the queue.
 */
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor
{
    public class SnapshotFinishedEvent : PubSubEvent<bool>
    {
    }
}
