/*
 * Holds one task record for binding in a WPF view: its IDs, three task times, file details, the
 * user, and a download flag. Every property is backed by a private field and set through Prism's
 * SetProperty, so a bound view is notified only when an assigned value differs from the stored
 * one. No property is derived from another, so each code and its description, or the URL and the
 * download flag, agree only if the caller sets them together.
 */
using Prism.Mvvm;

namespace NewClientWpf.Modules.Device.Model
{
    public class UpgradeHistoryModel : BindableBase
    {
        private long _id;
        private string _devId;
        /// <summary>
        /// The three task times are kept as plain strings, so no parsing or formatting happens
        /// here, and any sorting or comparing works on text rather than on time values.
        /// </summary>
        private string _createTaskTime;
        private string _endTaskTime;
        private string _execTaskTime;
        /// <summary>
        /// Numeric code paired with _fileTypeDesc; they are assigned separately and nothing here
        /// checks that they match.
        /// </summary>
        private int _fileType;
        private string _fileTypeDesc;
        /// <summary>
        /// Status code paired with _taskStatusDesc, set independently in the same way.
        /// </summary>
        private int _taskStatus;
        private string _taskStatusDesc;
        private string _fileId;
        private string _fileName;
        private string _userId;
        private string _userName;
        private string _fileUrl;
        /// <summary>
        /// Set independently of _fileUrl, so true does not imply a URL is present.
        /// </summary>
        private bool _canDownload;

        public long Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public string DevId
        {
            get { return _devId; }
            set { SetProperty(ref _devId, value); }
        }

        public string CreateTaskTime
        {
            get { return _createTaskTime; }
            set { SetProperty(ref _createTaskTime, value); }
        }

        public string EndTaskTime
        {
            get { return _endTaskTime; }
            set { SetProperty(ref _endTaskTime, value); }
        }

        public string ExecTaskTime
        {
            get { return _execTaskTime; }
            set { SetProperty(ref _execTaskTime, value); }
        }

        public int FileType
        {
            get { return _fileType; }
            set { SetProperty(ref _fileType, value); }
        }

        public string FileTypeDesc
        {
            get { return _fileTypeDesc; }
            set { SetProperty(ref _fileTypeDesc, value); }
        }

        public int TaskStatus
        {
            get { return _taskStatus; }
            set { SetProperty(ref _taskStatus, value); }
        }

        public string TaskStatusDesc
        {
            get { return _taskStatusDesc; }
            set { SetProperty(ref _taskStatusDesc, value); }
        }

        public string FileId
        {
            get { return _fileId; }
            set { SetProperty(ref _fileId, value); }
        }

        public string FileName
        {
            get { return _fileName; }
            set { SetProperty(ref _fileName, value); }
        }

        public string UserId
        {
            get { return _userId; }
            set { SetProperty(ref _userId, value); }
        }

        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        public string FileUrl
        {
            get { return _fileUrl; }
            set { SetProperty(ref _fileUrl, value); }
        }

        public bool CanDownload
        {
            get { return _canDownload; }
            set { SetProperty(ref _canDownload, value); }
        }
    }
}
