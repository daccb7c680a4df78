namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using NewClientWpf.Apis;
    using NewClientWpf.Infrastructure;
    using NewClientWpf.Model;
    using NewClientWpf.Service;
    using NewClientWpf.Util;
    using NewClientWpf.Util.Extensions;
    using static NewClientWpf.Apis.MediaNetLIB;
    using GPSFile_S = NewClientWpf.Data.GPSFile_S;

    /// <summary>
    /// The result list of a record search, whole-file downloads and the part downloads that the
    /// time dialogs ask for.
    /// </summary>
    public partial class RecordMonitorViewModel
    {
        /// <summary>
        /// Shows the files of a search in the result list. Dat recordings also fill the channels,
        /// the span and the cached files of the dat playback and download dialogs.
        /// </summary>
        private void ShowFiles(ObservableCollection<VideoFileModel> files)
        {
            TempVideoFile.Clear();
            LsDatChannel.Clear();
            if (files == null)
            {
                files = new ObservableCollection<VideoFileModel>();
            }
            foreach (var file in files)
            {
                ObcVFile.Add(file);
                TempVideoFile.Add(file);
            }

            var datFiles = files.Where(f => f.GpSFile is GPSFileDat_S).Select(f => (GPSFileDat_S)f.GpSFile).ToList();
            RecodDat = datFiles.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            if (datFiles.Count > 0)
            {
                LsDatChannel.AddRange(datFiles.Select(f => f.nChn).Distinct().OrderBy(c => c));
                CurrChannel = LsDatChannel[0];
                var day = new DateTime(datFiles[0].nYear, datFiles[0].nMonth, datFiles[0].nDay);
                DatTimeStart = day.AddSeconds(datFiles.Min(f => f.uiBegintime));
                DatTimeEnd = day.AddSeconds(Math.Min(datFiles.Max(f => f.uiEndtime), daySeconds - 1));
            }
            // Only recordings found on a device or server can be cut.
            ShowCut = _fileType == Gn6466CTable.MEDIA_FILE_TYPE && files.Count > 0 && !isLoaclSearch ? Visibility.Visible : Visibility.Collapsed;
            ShowConfirm = Visibility.Collapsed;
        }

        /// <summary>
        /// A time dialog confirmed a part of a file (VideoCode.TimeRecord: Obj "begin,end" in
        /// seconds of the day, ExtendObj the file): the part is queued as a download named after
        /// its range and the chosen format.
        /// </summary>
        private void PartialDownload(DataObj data)
        {
            if (data.Module != (int)ModuleInfo.Video || data.Code != (int)VideoCode.TimeRecord)
            {
                return;
            }
            var model = data.ExtendObj as VideoFileModel;
            var range = data.Obj?.ToString().Split(',');
            if (model?.GpSFile == null || range == null || range.Length != 2)
            {
                return;
            }
            int beginTime = Convert.ToInt32(range[0]);
            int endTime = Convert.ToInt32(range[1]);

            string fileName;
            if (model.GpSFile is GPSFile_S gpsFile)
            {
                fileName = FormatDownFilePath(gpsFile, beginTime, endTime);
            }
            else
            {
                fileName = FormatDownDatFilePath((GPSFileDat_S)model.GpSFile, beginTime, endTime);
            }
            fileName = ForMatAVi_MP4(fileName, model.IsDownLoadMp4, model.IsDownLoadAvi);
            if (DeviceManager.DownRecToGrec)
            {
                fileName = Path.GetFileNameWithoutExtension(fileName) + grecFormat;
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() => StartDown(model, beginTime, endTime, fileName));
        }

        /// <summary>
        /// Downloads a whole file under its own name into the device's folder of its day. A search
        /// row is queued as a copy; a queued entry (continue, or a waiting one the timer starts)
        /// is restarted in place. Progress comes through FUNMsgCBTwo / FUNMsgCBTwo_Dat.
        /// </summary>
        public void StartDownFile(VideoFileModel model)
        {
            if (model?.GpSFile == null)
            {
                return;
            }
            DeviceModel device = GetCurrDevice(model.DevIDNO);
            if (!HasRightsViewPrivacyChannels(device, model.Chnanel))
            {
                if (ObcVFile.ToList().FindAll(x => x.IsChecked).Count <= 1)
                {
                    this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                }
                return;
            }

            var downVideoFile = ObcDownVFile.FirstOrDefault(f => f.FileName == model.FileName && f.DevIDNO == model.DevIDNO);
            if (downVideoFile == null)
            {
                downVideoFile = new VideoFileModel();
                downVideoFile.MemberClone(model);
                downVideoFile.LicensePlate = device.DevName;
                downVideoFile.ChnanelName = downVideoFile.Chnanel >= device.Channels.Length ? "CH" + (downVideoFile.Chnanel + 1) : device.Channels[downVideoFile.Chnanel];
                downVideoFile.DownTypeInt = model.FileName.EndsWith(".wav") ? Gn6466CTable.MEDIA_FILE_TYPE : _fileType;
                downVideoFile.DownType = GetFileTypeString(downVideoFile.DownTypeInt);
                string downPath = Path.Combine(_strRecordDownPath ?? "", device.DevName + "(" + device.DevID + ")\\" + downVideoFile.date + "\\" + Path.GetFileName(model.FileName));
                downVideoFile.FilePath = Path.GetFullPath(downPath);
                ObcDownVFile.Add(downVideoFile);
            }
            else if (downVideoFile.DownHnadle != 0)
            {
                return;
            }
            downVideoFile.IsFulldownload = true;
            downVideoFile.DownLoadFinished = false;
            downVideoFile.OldParam = 0;
            downVideoFile.DownPercent = string.Empty;
            downVideoFile.DeleteRecordVisual = true;
            var folder = Path.GetDirectoryName(downVideoFile.FilePath);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            var runningDownCount = ObcDownVFile.Count(x => x.iStatus == (int)MessageCallbackStatus.DownloadStart || x.iStatus == (int)MessageCallbackStatus.DownloadProgress);
            if (runningDownCount >= MaxDownNumber)
            {
                downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadWait;
                downVideoFile.Status = ResourceHelper.FindKey("RecordRDownWait");
                downVideoFile.StartDownloadVisual = false;
                downVideoFile.StopDownloadVisual = false;
                return;
            }

            bool isDat = downVideoFile.GpSFile is GPSFileDat_S;
            // The struct is both the file to download and the pUsr the callback decodes.
            IntPtr filePtr = isDat
                ? CommonHelper.GetStructPtr<GPSFileDat_S>((GPSFileDat_S)downVideoFile.GpSFile)
                : CommonHelper.GetStructPtr<GPSFile_S>((GPSFile_S)downVideoFile.GpSFile);
            FUNMsgCBTwo callBack = isDat ? new FUNMsgCBTwo(FUNMsgCBTwo_Dat) : new FUNMsgCBTwo(FUNMsgCBTwo);
            LsdownCallBack.Add(callBack);

            int handle = 0;
            mediaService.DFOpenDownFile(ref handle, downVideoFile.DownTypeInt);
            downVideoFile.DownHnadle = handle;
            mediaService.DFSetDFileMsgCB(handle, filePtr, callBack);
            int ret = mediaService.DFStartDownFile(handle, filePtr, downVideoFile.FilePath);
            if (ret != 0)
            {
                mediaService.DFCloseDownFile(handle);
                downVideoFile.DownHnadle = 0;
                downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadFail;
                downVideoFile.DownLoadErrorCode = ret;
                downVideoFile.Status = ResourceHelper.FindKey("RecordRDownFail") + " (" + ErrorHelper.GetErrorString(ret) + ")";
                downVideoFile.StartDownloadVisual = true;
                downVideoFile.StopDownloadVisual = false;
                return;
            }
            downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadStart;
            downVideoFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
            downVideoFile.StartDownloadVisual = false;
            downVideoFile.StopDownloadVisual = true;
        }
    }
}
