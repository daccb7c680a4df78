using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A table the shell saves as an Excel file.
    /// </summary>
    public class ExportDataEvent : PubSubEvent<ExportModel>
    {
    }
}
