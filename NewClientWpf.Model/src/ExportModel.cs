using System.Data;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One table to export to a file.
    /// </summary>
    public class ExportModel
    {
        public string FileName { get; set; }
        public DataTable Data { get; set; }
    }
}
