/*
 * Observable progress row for a device being saved: name, status text, progress, device and server
 * ids, and a server file path.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class SavingDeviceModel : ObservableBase
    {
        string _deviceName;
        public string DeviceName { get { return _deviceName; } set { Set(() => this.DeviceName, ref this._deviceName, value); } }

        double _savingProgress;
        /// <summary>
        /// After storing the value, the setter recomputes HasConfiged from it: 99.5 gives false,
        /// while 100 or 120 give true. Any direct write to HasConfiged is therefore replaced on the
        /// next progress update.
        /// </summary>
        public double SavingProgress { get { return _savingProgress; } set { Set(() => this.SavingProgress, ref this._savingProgress, value);HasConfiged = SavingProgress >= 100; } }

        string _savingStatus;
        public string SavingStatus { get { return _savingStatus; } set { Set(() => this.SavingStatus, ref this._savingStatus, value); } }

        public string DevId { get; set; }

        public int SvrId { get; set; }
        public string SvrFilePath { get; set; }

        public bool HasConfiged { get; set; }
    }
}
