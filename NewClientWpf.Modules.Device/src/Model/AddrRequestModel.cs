using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Asks for the start and end addresses of one area search row; the reply carries Id back.
    /// </summary>
    public class AddrRequestModel
    {
        public long Id { get; set; }
        public GpsTrackInFenceInfoModel Param { get; set; }
    }
}
