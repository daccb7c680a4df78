/*
 * Tracks one device's save progress for display, with its device and server identifiers and file
 * path. Setting SavingProgress also derives HasConfiged.
 */
using MIVOMEX.Framework.Model;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// 正在保存的设备模型
    /// </summary>
    public class SavingDeviceModel : ObservableBase
    {
        private string _deviceName;

        private double _savingProgress;

        private string _savingStatus;

        public string DeviceName
        {
            get { return _deviceName; }
            set { Set(() => DeviceName, ref _deviceName, value); }
        }

        public double SavingProgress
        {
            get { return _savingProgress; }
            set
            {
                Set(() => SavingProgress, ref _savingProgress, value);
                // For example, 99.5 gives false, while 100 or more gives true; HasConfiged sends
                // no change notification and can also be set directly.
                HasConfiged = SavingProgress >= 100;
            }
        }

        public string SavingStatus
        {
            get { return _savingStatus; }
            set { Set(() => SavingStatus, ref _savingStatus, value); }
        }

        public string DevId { get; set; }

        public int SvrId { get; set; }

        public string SvrFilePath { get; set; }

        public bool HasConfiged { get; set; }
    }
}
