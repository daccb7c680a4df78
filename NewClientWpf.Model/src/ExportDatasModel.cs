using System.Collections.Generic;
using System.Data;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Several tables exported to one file, one sheet each.
    /// </summary>
    public class ExportDatasModel
    {
        public string FileName { get; set; }
        public List<DataTable> Datas { get; set; }
    }
}
