namespace NewClientWpf.Service
{
    /// <summary>
    /// An alarm type of the keyword library and its display name.
    /// </summary>
    public class AlarmTypeModel
    {
        public int AlarmType { get; set; }

        public string AlarmName { get; set; }
    }
}
