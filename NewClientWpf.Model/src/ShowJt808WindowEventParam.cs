using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for a JT/T 808 function window for a device.
    /// </summary>
    public class ShowJt808WindowEventParam
    {
        public string DevId { get; set; }
        public Jt808MenuEnum MenuType { get; set; }
        public string AttachData { get; set; }
    }
}
