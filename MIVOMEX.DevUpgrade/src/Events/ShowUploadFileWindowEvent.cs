using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Opens the upload window.
    /// </summary>
    public class ShowUploadFileWindowEvent : PubSubEvent<string>
    {
    }
}
