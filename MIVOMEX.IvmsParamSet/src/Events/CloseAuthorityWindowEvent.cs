using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the authority confirmation dialog.
    /// </summary>
    public class CloseAuthorityWindowEvent : PubSubEvent<string>
    {
    }
}
