using Prism.Events;

namespace NewClientWpf.Events
{
    /// <summary>
    /// Published once local recording is initialized after login; the login model then applies the user's disk and recording settings.
    /// </summary>
    public class RecordInitEvents : PubSubEvent<string>
    {
    }
}
