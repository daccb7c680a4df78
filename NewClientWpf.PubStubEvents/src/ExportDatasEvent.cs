using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Several tables the shell saves as one Excel file.
    /// </summary>
    public class ExportDatasEvent : PubSubEvent<ExportDatasModel>
    {
    }
}
