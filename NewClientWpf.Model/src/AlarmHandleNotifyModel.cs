namespace NewClientWpf.Model
{
    /// <summary>
    /// Notice pushed by the server that alarms were handled: the process ids (separated by commas),
    /// the result, who handled them and how.
    /// </summary>
    public class AlarmHandleNotifyModel
    {
        public string ProcessIds { get; set; }
        public int HandleResult { get; set; }
        public string Handler { get; set; }
        public string HandleContent { get; set; }
    }
}
