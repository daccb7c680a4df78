/*
 * Row model for a device in the offline upgrade list: a selection flag plus plate number, device
 * number, software, hardware and AI module version and match state text. Each setter calls
 * ObservableBase.Set with a property expression rather than a string name. No validation or
 * version comparison happens here.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.OfflineUpgrade
{
    public class DevUpgradeVerModel : ObservableBase
    {
        public bool IsChecked
        {
            get => _IsChecked;
            set => Set(() => IsChecked, ref _IsChecked, value);
        }
        /// <summary>
        /// Rows start unchecked until a caller or binding sets IsChecked.
        /// </summary>
        private bool _IsChecked = false;

        /// <summary>
        /// 车牌号
        /// </summary>
        public string PlateNO
        {
            get => _PlateNO;
            set { Set(() => PlateNO, ref _PlateNO, value); }
        }
        private string _PlateNO;
        /// <summary>
        /// Ai_Module_MatchState and Ai_Module_Ver are independent strings, and nothing here ties
        /// the state to the version.
        /// </summary>
        public string Ai_Module_MatchState
        {
            get => _Ai_Module_MatchState;
            set { Set(() => Ai_Module_MatchState, ref _Ai_Module_MatchState, value); }
        }
        private string _Ai_Module_MatchState;

        public string Ai_Module_Ver
        {
            get => _Ai_Module_Ver;
            set { Set(() => Ai_Module_Ver, ref _Ai_Module_Ver, value); }
        }
        private string _Ai_Module_Ver;

        public string DevIDNO
        {
            get => _DevIDNO;
            set { Set(() => DevIDNO, ref _DevIDNO, value); }
        }
        private string _DevIDNO;

        public string DevSoftwareVersion
        {
            get => _DevSoftwareVersion;
            set { Set(() => DevSoftwareVersion, ref _DevSoftwareVersion, value); }
        }
        private string _DevSoftwareVersion;
        public string HardwareVersion
        {
            get => _HardwareVersion;
            set { Set(() => HardwareVersion, ref _HardwareVersion, value); }
        }
        private string _HardwareVersion;
    }
}
