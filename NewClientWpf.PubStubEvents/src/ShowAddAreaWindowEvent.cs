/*
 * Prism event whose payload is a tuple of three strings followed by two DateTime values.
 */
using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    public class ShowAddAreaWindowEvent : PubSubEvent<Tuple<string,string,string, DateTime, DateTime>>
    {
    }
}
