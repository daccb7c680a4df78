using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// The terminal attributes shown by the query dialog, as text; the MAC arrives after the rest.
    /// </summary>
    public class TerminalAttributeModel : ObservableBase
    {
        public string Manufacture { get; set; }
        public string TerminalModel { get; set; }
        public string TerminalId { get; set; }
        public string IccId { get; set; }
        public string TerminalHardVer { get; set; }
        public string TerminalFirmwareVer { get; set; }
        public string GnssAttribute { get; set; }
        public string TerminalType { get; set; }
        public string CommunicationAttribute { get; set; }

        private string _mac;
        public string Mac { get => _mac; set => Set(() => Mac, ref _mac, value); }
    }
}
