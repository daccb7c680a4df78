/*
 * Describes one downloaded track file by its name, download time and path. Each setter passes its
 * value through the inherited Set, with the property given as an expression, just as the other
 * observable models here do.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    public class TrackDataHistoryModel : ObservableBase
    {
        private DateTime _downloadTime;
        private string _filePath;
        private string _trackFileName;

        public string TrackFileName
        {
            get { return _trackFileName; }
            set { Set(() => TrackFileName, ref _trackFileName, value); }
        }

        public DateTime DownloadTime
        {
            get { return _downloadTime; }
            set { Set(() => DownloadTime, ref _downloadTime, value); }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }
    }
}
