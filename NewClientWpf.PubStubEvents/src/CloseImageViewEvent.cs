using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the image window of the shell.
    /// </summary>
    public class CloseImageViewEvent : PubSubEvent<string>
    {
    }
}
