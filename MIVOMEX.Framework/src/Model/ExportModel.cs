using System.Data;

namespace MIVOMEX.Framework.Model
{
    /// <summary>
    /// Payload of <see cref="Event.ExportDataEvent"/>: a table to save and the file name offered.
    /// </summary>
    public class ExportModel
    {
        public string FileName { get; set; }

        public DataTable Data { get; set; }
    }
}
