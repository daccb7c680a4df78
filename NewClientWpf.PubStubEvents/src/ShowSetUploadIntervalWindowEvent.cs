/*
 * Prism event carrying a tuple of two strings as its payload.
 */
using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    public class ShowSetUploadIntervalWindowEvent : PubSubEvent<Tuple<string,string>>
    {
    }
}
