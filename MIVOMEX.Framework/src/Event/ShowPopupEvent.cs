using MIVOMEX.Framework.Model;
using Prism.Events;

namespace MIVOMEX.Framework.Event
{
    /// <summary>
    /// Asks for a popup window (see PopupWindowModel).
    /// </summary>
    public class ShowPopupEvent : PubSubEvent<PopupWindowModel>
    {
    }
}
