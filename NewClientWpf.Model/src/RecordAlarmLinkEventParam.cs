/*
 * Event payload naming a device channel by index and name, plus a record time.
 */
namespace NewClientWpf.Model
{
    public class RecordAlarmLinkEventParam
    {
        public string DevId { get; set; }

        public int ChIndex { get; set; }

        public string ChName { get; set; }

        public int RecordTime { get; set; }
    }
}
