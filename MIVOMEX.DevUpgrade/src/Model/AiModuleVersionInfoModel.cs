using MIVOMEX.Framework.Model;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// Row of the AI module version query; IsChecked marks the devices to upgrade.
    /// </summary>
    public class AiModuleVersionInfoModel : ObservableBase
    {
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }

        public string MatchStatus { get; set; }
        public string AiModuleVersion { get; set; }
        public string DevId { get; set; }
        public string PlateNo { get; set; }
        public string HardwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string RomVersion { get; set; }
        public string ApkVersion { get; set; }
        public string McuVersion { get; set; }
    }
}
