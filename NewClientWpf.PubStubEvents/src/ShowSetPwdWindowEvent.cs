/*
 * Prism event whose payload is a ShowSetPwdWindowEventParam object and nothing more.
 */
using Prism.Events;
using NewClientWpf.Model;
namespace NewClientWpf.PubStubEvents
{
    public class ShowSetPwdWindowEvent : PubSubEvent<ShowSetPwdWindowEventParam>
    {
    }
}
