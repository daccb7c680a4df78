/*
 * Holds two unrelated types. UpgradeTaskJsonModel receives upgrade counters through Json.NET names
 * identical to its property names. UpgradeTaskInfoViewModel is a bindable row for one upgrade
 * task. It mirrors most fields of TaskDataModel and adds display-only ones, and each setter goes
 * through the inherited Set with a lambda naming that property.
 */
using MIVOMEX.Framework.Model;

namespace MIVOMEX.DevUpgrade.Model
{
    public class UpgradeTaskJsonModel
    {
        [Newtonsoft.Json.JsonProperty("SimCarDeviceUpgradeCnt")]
        public int SimCarDeviceUpgradeCnt { get; set; }

        [Newtonsoft.Json.JsonProperty("DeviceUpgradeCnt")]
        public int DeviceUpgradeCnt { get; set; }

        [Newtonsoft.Json.JsonProperty("TotalUpgradeCnt")]
        public int TotalUpgradeCnt { get; set; }

        /// <summary>
        /// The JSON key is matched literally, so renaming the property is harmless but changing the
        /// string breaks deserialization of this counter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DevUpgradeingCnt")]
        public int DevUpgradeingCnt { get; set; }
    }

    /// <summary>
    /// Against TaskDataModel, UpGradeLevel is a string here rather than an int, so filling it needs
    /// a conversion. DevName, OnLinsStatus, UpgradeType, TaskStatusDesc, IsChecked and IsFinished
    /// have no source field there and must be set separately.
    /// </summary>
    public class UpgradeTaskInfoViewModel : ObservableBase
    {
        /// <summary>
        /// Not part of any task record; it exists only on this row object.
        /// </summary>
        private bool _isChecked;
        private int _taskId;
        private string _devId;
        private string _devName;
        private string _onLinsStatus;
        private int _fileId;
        private int _fileType;
        private string _upgradeType;
        private string _taskCreateTime;
        private string _taskExecTime;
        private string _taskEndTime;
        /// <summary>
        /// TaskStatus and TaskStatusDesc are separate fields; setting one does not update the
        /// other.
        /// </summary>
        private int _taskStatus;
        private string _taskStatusDesc;
        private int _retryCount;
        private int _notifyCount;
        private string _upGradeLevel;
        /// <summary>
        /// Nothing here derives IsFinished from TaskStatus or TaskEndTime; whoever fills the row
        /// must keep them consistent.
        /// </summary>
        private bool _isFinished;

        public bool IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);
        }

        public int TaskId
        {
            get => _taskId;
            set => Set(() => TaskId, ref _taskId, value);
        }

        public string DevId
        {
            get => _devId;
            set => Set(() => DevId, ref _devId, value);
        }

        public string DevName
        {
            get => _devName;
            set => Set(() => DevName, ref _devName, value);
        }

        public string OnLinsStatus
        {
            get => _onLinsStatus;
            set => Set(() => OnLinsStatus, ref _onLinsStatus, value);
        }

        public int FileId
        {
            get => _fileId;
            set => Set(() => FileId, ref _fileId, value);
        }

        public int FileType
        {
            get => _fileType;
            set => Set(() => FileType, ref _fileType, value);
        }

        public string UpgradeType
        {
            get => _upgradeType;
            set => Set(() => UpgradeType, ref _upgradeType, value);
        }

        public string TaskCreateTime
        {
            get => _taskCreateTime;
            set => Set(() => TaskCreateTime, ref _taskCreateTime, value);
        }

        public string TaskExecTime
        {
            get => _taskExecTime;
            set => Set(() => TaskExecTime, ref _taskExecTime, value);
        }

        public string TaskEndTime
        {
            get => _taskEndTime;
            set => Set(() => TaskEndTime, ref _taskEndTime, value);
        }

        public int TaskStatus
        {
            get => _taskStatus;
            set => Set(() => TaskStatus, ref _taskStatus, value);
        }

        public string TaskStatusDesc
        {
            get => _taskStatusDesc;
            set => Set(() => TaskStatusDesc, ref _taskStatusDesc, value);
        }

        public int RetryCount
        {
            get => _retryCount;
            set => Set(() => RetryCount, ref _retryCount, value);
        }

        public int NotifyCount
        {
            get => _notifyCount;
            set => Set(() => NotifyCount, ref _notifyCount, value);
        }

        public string UpGradeLevel
        {
            get => _upGradeLevel;
            set => Set(() => UpGradeLevel, ref _upGradeLevel, value);
        }

        public bool IsFinished
        {
            get => _isFinished;
            set => Set(() => IsFinished, ref _isFinished, value);
        }
    }
}
