using System;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Recording file rows of the record screens, from the file structures of the device, the
    /// storage server and the local recording control.
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// A row of a device or server file. fromDevice names where the file is; withActions
        /// offers download, playback and track playback on the row.
        /// </summary>
        public static VideoFileModel ToVedioFile(this GPSFile_S file, bool fromDevice = false, bool withActions = false)
        {
            var model = Create(file.szDevIDNO, file.szFile, file.nChn, file.nYear, file.nMonth, file.nDay,
                file.uiBegintime, file.uiEndtime, file.nFileLen, file.nFileType, fromDevice, withActions);
            model.GpSFile = file;
            return model;
        }

        /// <summary>
        /// As ToVedioFile, for a file of a dat (device disk image) search; downloaded offers
        /// opening its folder.
        /// </summary>
        public static VideoFileModel DatToVedioFile(MediaNetLIB.GPSFileDat_S file, bool fromDevice = false, bool withActions = false, bool downloaded = false)
        {
            var model = Create(file.szDevIDNO, file.szFile, file.nChn, file.nYear, file.nMonth, file.nDay,
                (int)file.uiBegintime, (int)file.uiEndtime, (int)file.nFileLen, file.nFileType, fromDevice, withActions);
            model.GpSFile = file;
            model.OpenFolderVisual = downloaded;
            return model;
        }

        /// <summary>
        /// A row of a file recorded by this client.
        /// </summary>
        public static VideoFileModel LPIRECFileInfoToVideoData(LPIRECFileInfo_S file)
        {
            var model = Create(file.szDevIDNO, file.szFile, file.nChn, file.nYear, file.nMonth, file.nDay,
                file.uiBegintime, file.uiEndtime, file.nFileLen, file.nRecType, false, false);
            model.GpSFile = file;
            return model;
        }

        private static VideoFileModel Create(byte[] devId, byte[] path, int channel, int year, int month, int day,
            int beginSecond, int endSecond, int fileLen, int fileType, bool fromDevice, bool withActions)
        {
            var date = year > 0 && month > 0 && day > 0 ? new DateTime(year < 100 ? 2000 + year : year, month, day) : DateTime.Today;
            var begin = date.AddSeconds(beginSecond);
            var end = date.AddSeconds(endSecond);
            return new VideoFileModel
            {
                DevIDNO = devId.BytesToString(),
                FilePath = path.BytesToString(),
                // The record list, the player windows and the downloads know a file by this name.
                FileName = path.BytesToString(),
                FileType = FormatAlarm.GetRecTypeStr(fileType),
                Chnanel = channel,
                ChnanelName = $"CH{channel + 1}",
                date = date.ToString("yyyy-MM-dd"),
                time = $"{begin:HH:mm:ss}-{end:HH:mm:ss}",
                StrStartTime = begin.ToString("yyyy-MM-dd HH:mm:ss"),
                StrEndTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
                FileBeginSec = beginSecond,
                FileEndSec = endSecond,
                AllSeconds = Math.Max(endSecond - beginSecond, 0),
                iLen = fileLen,
                Len = $"{fileLen / 1024.0 / 1024.0:F2}MB",
                Location = ResourceHelper.FindKey(fromDevice ? "RecordLocationDevice" : "RecordLocationServer"),
                StartDownloadVisual = withActions,
                RemotePlaybackVisual = withActions,
                TrackPlaybackVisual = withActions,
            };
        }
    }
}
