using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A section of the application settings changed; the payload names it.
    /// </summary>
    public class RefreshAppSetting : PubSubEvent<string>
    {
    }
}
