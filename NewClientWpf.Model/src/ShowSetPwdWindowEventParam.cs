namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for the password window of a device.
    /// </summary>
    public class ShowSetPwdWindowEventParam
    {
        public string DevId { get; set; }
        public string SerialNum { get; set; }
    }
}
