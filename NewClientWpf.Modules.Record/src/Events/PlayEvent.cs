/*
 * Defines a Prism publish/subscribe event that delivers an IntPtr payload to subscribers.
 */
using Prism.Events;
using System;

namespace NewClientWpf.Modules.Record.Events
{
    public class PlayEvent : PubSubEvent<IntPtr>
    {
        public PlayEvent()
        {
        }
    }
}
