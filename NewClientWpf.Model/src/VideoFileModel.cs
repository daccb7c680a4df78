using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A recording file found on a device or the server, with its download and playback state in
    /// the file list. The file fields come from VedioFileModel.
    /// </summary>
    public class VideoFileModel : VedioFileModel
    {
        private object _gpSFile;
        /// <summary>The native file record it was made from.</summary>
        public object GpSFile { get => _gpSFile; set => Set(() => GpSFile, ref _gpSFile, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
        private int _iStatusValue;
        public int iStatus { get => _iStatusValue; set => Set(() => iStatus, ref _iStatusValue, value); }
        private string _status;
        public string Status { get => _status; set => Set(() => Status, ref _status, value); }
        private int _downTypeInt;
        public int DownTypeInt { get => _downTypeInt; set => Set(() => DownTypeInt, ref _downTypeInt, value); }
        private int _iDownLoadLenValue;
        public int iDownLoadLen { get => _iDownLoadLenValue; set => Set(() => iDownLoadLen, ref _iDownLoadLenValue, value); }
        private bool _isFulldownload;
        public bool IsFulldownload { get => _isFulldownload; set => Set(() => IsFulldownload, ref _isFulldownload, value); }
        private bool _isDownLoadAvi;
        public bool IsDownLoadAvi { get => _isDownLoadAvi; set => Set(() => IsDownLoadAvi, ref _isDownLoadAvi, value); }
        private bool _isDownLoadMp4;
        public bool IsDownLoadMp4 { get => _isDownLoadMp4; set => Set(() => IsDownLoadMp4, ref _isDownLoadMp4, value); }
        private bool _startDownloadVisual;
        public bool StartDownloadVisual { get => _startDownloadVisual; set => Set(() => StartDownloadVisual, ref _startDownloadVisual, value); }
        private bool _stopDownloadVisual;
        public bool StopDownloadVisual { get => _stopDownloadVisual; set => Set(() => StopDownloadVisual, ref _stopDownloadVisual, value); }
        private bool _openFolderVisual;
        public bool OpenFolderVisual { get => _openFolderVisual; set => Set(() => OpenFolderVisual, ref _openFolderVisual, value); }
        private bool _openRecordVisual;
        public bool OpenRecordVisual { get => _openRecordVisual; set => Set(() => OpenRecordVisual, ref _openRecordVisual, value); }
        private bool _remotePlaybackVisual;
        public bool RemotePlaybackVisual { get => _remotePlaybackVisual; set => Set(() => RemotePlaybackVisual, ref _remotePlaybackVisual, value); }
        private bool _remoteSinglePlaybackVisual;
        public bool RemoteSinglePlaybackVisual { get => _remoteSinglePlaybackVisual; set => Set(() => RemoteSinglePlaybackVisual, ref _remoteSinglePlaybackVisual, value); }
        private bool _trackPlaybackVisual;
        public bool TrackPlaybackVisual { get => _trackPlaybackVisual; set => Set(() => TrackPlaybackVisual, ref _trackPlaybackVisual, value); }
        private bool _deleteRecordVisual;
        public bool DeleteRecordVisual { get => _deleteRecordVisual; set => Set(() => DeleteRecordVisual, ref _deleteRecordVisual, value); }
        private string _downSpeed;
        /// <summary>Download speed shown in the download list, e.g. "512KB/S".</summary>
        public string DownSpeed { get => _downSpeed; set => Set(() => DownSpeed, ref _downSpeed, value); }
        private bool _downLoadFinished;
        public bool DownLoadFinished { get => _downLoadFinished; set => Set(() => DownLoadFinished, ref _downLoadFinished, value); }
        /// <summary>Error code of the last failed download (0 after a finished one).</summary>
        public int DownLoadErrorCode { get; set; }
        /// <summary>Bytes on disk at the last progress reading of a part download.</summary>
        public int DownLoadLength { get; set; }
        private bool _recordDownloadVisual;
        public bool RecordDownloadVisual { get => _recordDownloadVisual; set => Set(() => RecordDownloadVisual, ref _recordDownloadVisual, value); }
        private bool _ftpTaskVisual;
        public bool FtpTaskVisual { get => _ftpTaskVisual; set => Set(() => FtpTaskVisual, ref _ftpTaskVisual, value); }
    }
}
