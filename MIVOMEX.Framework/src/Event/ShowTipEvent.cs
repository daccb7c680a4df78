using MIVOMEX.Framework.ViewModel;
using Prism.Events;

namespace MIVOMEX.Framework.Event
{
    /// <summary>
    /// Asks for a short tip window showing the message.
    /// </summary>
    public class ShowTipEvent : PubSubEvent<TipWindowViewModel>
    {
    }
}
