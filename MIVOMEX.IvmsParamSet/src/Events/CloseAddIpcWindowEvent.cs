using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the add-camera dialog.
    /// </summary>
    public class CloseAddIpcWindowEvent : PubSubEvent<string>
    {
    }
}
