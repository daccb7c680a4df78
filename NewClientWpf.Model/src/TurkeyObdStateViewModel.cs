using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// An OBD report shown in the OBD monitor list.
    /// </summary>
    public class TurkeyObdStateViewModel : ObservableBase
    {
    }
}
