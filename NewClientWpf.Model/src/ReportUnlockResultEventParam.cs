/*
 * Event payload with a report type, a serial number string and an integer result.
 */
namespace NewClientWpf.Model
{
    public class ReportUnlockResultEventParam
    {
        public int ReportType { get; set; }

        public string SerialNum { get; set; }

        public int Result { get; set; }
    }
}
