namespace NewClientWpf.Model
{
    /// <summary>
    /// Notice that alarms were handled; ProcessIds lists their process ids separated by commas.
    /// </summary>
    public class AlarmHandleNotifyModel
    {
        public string ProcessIds { get; set; }
    }
}
