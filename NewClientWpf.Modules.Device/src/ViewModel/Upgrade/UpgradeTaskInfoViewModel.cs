/*
 * Holds one upgrade task record as a bindable object, holding ids, names, file data, status,
 * counters and time values. Each property reads its private backing field and writes through the
 * inherited Set helper, passing a lambda that names the property, the field by reference and the
 * new value. No setter validates, converts or derives a value from another property, so fields can
 * be assigned in any order.
 */
using NewClientWpf.Infrastructure;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    /// <summary>
    /// 升级任务信息ViewModel
    /// </summary>
    public class UpgradeTaskInfoViewModel : ObservableBase
    {
        private bool _isChecked;
        private int _taskId;
        private string _devId;
        private string _devName;
        private int _fileId;
        /// <summary>
        /// _fileType is a plain integer with no range check, and this class gives its values no
        /// meaning.
        /// </summary>
        private int _fileType;
        private string _upgradeType;
        /// <summary>
        /// The three time fields are stored as strings, so any formatting or parsing happens
        /// outside this class, and an unset one stays null.
        /// </summary>
        private string _taskCreateTime;
        private string _taskExecTime;
        private string _taskEndTime;
        private string _taskStatus;
        /// <summary>
        /// _iTaskStatus is stored apart from _taskStatus, and neither setter touches the other
        /// field.
        /// </summary>
        private int _iTaskStatus;
        private int _retryCount;
        private int _notifyCount;
        private string _upGradeLevel;
        private bool _IsFinished;

        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            // Set gets the property as an expression rather than a string literal, so renaming the
            // property also changes the name that Set receives.
            set { Set(() => this.IsChecked, ref _isChecked, value); }
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public int TaskId
        {
            get { return _taskId; }
            set { Set(() => this.TaskId, ref _taskId, value); }
        }

        /// <summary>
        /// 设备Id
        /// </summary>
        public string DevId
        {
            get { return _devId; }
            set { Set(() => this.DevId, ref _devId, value); }
        }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName
        {
            get { return _devName; }
            set { Set(() => this.DevName, ref _devName, value); }
        }
        /// <summary>
        /// 文件Id
        /// </summary>
        public int FileId
        {
            get { return _fileId; }
            set { Set(() => this.FileId, ref _fileId, value); }
        }
        /// <summary>
        /// 文件类型
        /// </summary>
        public int FileType
        {
            get { return _fileType; }
            set { Set(() => this.FileType, ref _fileType, value); }
        }

        /// <summary>
        /// 升级类型
        /// </summary>
        public string UpgradeType
        {
            get { return _upgradeType; }
            set { Set(() => this.UpgradeType, ref _upgradeType, value); }
        }

        /// <summary>
        /// 任务创建时间
        /// </summary>
        public string TaskCreateTime
        {
            get { return _taskCreateTime; }
            set { Set(() => this.TaskCreateTime, ref _taskCreateTime, value); }
        }

        /// <summary>
        /// 任务执行时间
        /// </summary>
        public string TaskExecTime
        {
            get { return _taskExecTime; }
            set { Set(() => this.TaskExecTime, ref _taskExecTime, value); }
        }

        /// <summary>
        /// 任务结束时间
        /// </summary>
        public string TaskEndTime
        {
            get { return _taskEndTime; }
            set { Set(() => this.TaskEndTime, ref _taskEndTime, value); }
        }

        /// <summary>
        /// 任务状态
        /// </summary>
        public string TaskStatus
        {
            get { return _taskStatus; }
            set { Set(() => this.TaskStatus, ref _taskStatus, value); }
        }
        /// <summary>
        /// Integer status kept beside the string TaskStatus; assigning one leaves the other
        /// unchanged, so callers that change one must also set the other to keep them in step.
        /// </summary>
        public int iTaskStatus
        {
            get { return _iTaskStatus; }
            set { Set(() => this.iTaskStatus, ref _iTaskStatus, value); }
        }
        /// <summary>
        /// 重试次数
        /// </summary>
        public int RetryCount
        {
            // Accepts any int, negatives included; the retry and notify counters only store what
            // callers assign and never increment themselves.
            get { return _retryCount; }
            set { Set(() => this.RetryCount, ref _retryCount, value); }
        }

        /// <summary>
        /// 通知次数
        /// </summary>
        public int NotifyCount
        {
            get { return _notifyCount; }
            set { Set(() => this.NotifyCount, ref _notifyCount, value); }
        }

        /// <summary>
        /// 升级等级
        /// </summary>
        public string UpGradeLevel
        {
            get { return _upGradeLevel; }
            set { Set(() => this.UpGradeLevel, ref _upGradeLevel, value); }
        }

        /// <summary>
        /// 已完成
        /// </summary>
        public bool IsFinished
        {
            get { return _IsFinished; }
            // IsFinished is assigned directly rather than computed from TaskStatus or iTaskStatus,
            // so it can disagree with them unless the caller sets all three together.
            set { Set(() => this.IsFinished, ref _IsFinished, value); }
        }
    }
}
