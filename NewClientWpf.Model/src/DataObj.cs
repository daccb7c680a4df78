namespace NewClientWpf.Model
{
    /// <summary>
    /// Data published between the record modules: the sending module, a command code and its value,
    /// and the data objects.
    /// </summary>
    public class DataObj
    {
        public int Module { get; set; }
        public int Code { get; set; }
        public int CodeValue { get; set; }
        public object Obj { get; set; }
        public object ExtendObj { get; set; }
    }
}
