/*
 * Names one channel of one device by device id and channel number.
 */
namespace NewClientWpf.Model
{
    public class SetPtzParam
    {
        public string DevId { get; set; }

        public int Chn { get; set; }
    }
}
