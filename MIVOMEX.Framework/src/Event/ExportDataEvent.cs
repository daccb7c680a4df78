using MIVOMEX.Framework.Model;
using Prism.Events;

namespace MIVOMEX.Framework.Event
{
    /// <summary>
    /// Asks for a table to be saved as an Excel file.
    /// </summary>
    public class ExportDataEvent : PubSubEvent<ExportModel>
    {
    }
}
