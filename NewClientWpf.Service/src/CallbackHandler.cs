using System;

namespace NewClientWpf.Service
{
    /// <summary>
    /// A pending web socket request: the callback that gets the reply text, when it was sent, how
    /// long (ms) it may wait, and what runs when that time passes without a reply.
    /// </summary>
    public class CallbackHandler
    {
        public Action<string> Callback { get; set; }

        public DateTime RequestTime { get; set; }

        public uint Timeout { get; set; }

        public Action TimeoutCallback { get; set; }
    }
}
