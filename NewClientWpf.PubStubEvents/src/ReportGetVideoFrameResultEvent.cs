/*
 * Prism event type whose payload is a single string, with nothing else declared.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class ReportGetVideoFrameResultEvent : PubSubEvent<string>
    {
    }
}
