/*
 * Shows driver-identity records with photos, taken from driving-recorder data, in a list and lets
 * them be exported. Data arrives in one of two ways. Older replies carry the rows directly in
 * JSON, which LoadData passes to LoadOldVersionData. Replies with the orginalCmd
 * "getVehicleDrivingRecorderFile" only carry a file id and length. A
 * ReportDrivingRecorderFileUploadEvent subscription then tracks the upload of that file, downloads
 * it once it completes, and parses it in ReadVdrFile, the same parser used by ImportVdrFile.
 * ReadVdrFile runs on worker tasks, so every change to bound properties or to
 * QueryResultDataSource24 is posted through DispatcherHelper to the UI thread.
 */
using Newtonsoft.Json.Linq;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Windows.Input;
using NewClientWpf.Data.DrivingRecorder;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using System.Data;
using System.Net;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel24 : HeiBiaoExerciseDataBase
    {
        public ExerciseDataViewModel24()
        {
            // Record type handled by this view model; LoadOldVersionData ignores any reply whose
            // data.dataType differs from it.
            DataType = 36;
            QueryResultDataSource24 = new ObservableCollection<DrivingDataModel24>();
            InitCommand();
            Subscribe();
        }

        /// <summary>
        /// Rows bound to the view; ReadVdrFile appends to it from the UI thread, one posted Add per
        /// parsed record.
        /// </summary>
        public ObservableCollection<DrivingDataModel24> QueryResultDataSource24 { get; set; }
        public ICommand ViewBigImageCommand { get; private set; }

        private bool _isNewStandard2021;
        /// <summary>
        /// Guid of the recorder file requested by the last new-standard LoadData; upload messages
        /// for any other id are ignored.
        /// </summary>
        private string _fileId;
        /// <summary>
        /// Expected size of the uploaded file, used as the divisor for upload progress; while it is
        /// zero, Uploading messages are dropped.
        /// </summary>
        private long _fileLen;
        /// <summary>
        /// File type whose fileLen is taken from the new-standard item list.
        /// </summary>
        private int _fileType = 36;
        private double _reportProgress;
        private string _reportMessage;
        private bool _showProgress;

        public double ReportProgress { get => _reportProgress; set => SetProperty(ref _reportProgress, value); }
        public string ReportMessage { get => _reportMessage; set => SetProperty(ref _reportMessage, value); }
        public bool ShowProgress { get => _showProgress; set => SetProperty(ref _showProgress, value); }

        private void Subscribe()
        {
            this._eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Subscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }

        private void InitCommand()
        {
            ViewBigImageCommand = new DelegateCommand<DrivingDataModel24>(OnViewBigImage);
        }

        /// <summary>
        /// Null comes from a command fired with no bound row; nothing is shown then.
        /// </summary>
        private void OnViewBigImage(DrivingDataModel24 model)
        {
            if (model == null)
            {
                return;
            }
            this._eventAggregator.GetEvent<ShowMediaViewEvent>().Publish(new Infrastructure.MediaViewModel
            {
                MediaType = Infrastructure.MediaType.Picture,
                Title = model.Name,
                UrlSource = model.ImgUrl,
                ShowExport = false
            });
        }

        private void OnRecievedReportDrivingRecorderFileUploadMessage(NewClientWpf.Model.JsonModel.DrivingRecorderFileUploadMessage message)
        {
            // Several files can be uploading at once, so only messages for the file requested here
            // move the progress bar.
            if (_fileId != message.FileId)
            {
                return;
            }
            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Failed)//4表示上传数据分块失败
            {
                // The message keeps the last reported percentage while the bar drops to zero.
                UpdateProgress(0, $"{ResourceHelper.FindKey("UploadingFailed")}({ReportProgress:p0})");
                return;
            }
            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Uploading)//已上传
            {
                if (_fileLen == 0)
                {
                    return;
                }
                // Progress is bytes uploaded over the expected length, e.g. 512 of 2048 gives
                // 0.25, shown as 25 percent.
                float currentProgress = (message.FileSize) * 1f / _fileLen;
                UpdateProgress(currentProgress, $"{ResourceHelper.FindKey("Uploading")}({currentProgress:p0})");
                // Only an exact match with the expected length switches the text to Uploaded.
                if (_fileLen == message.FileSize)
                {
                    UpdateProgress(1, ResourceHelper.FindKey("Uploaded") ?? "");
                }
            }
            else if (message.UploadStatus == DrivingRecorderFileUploadMsgType.StartUpload)
            {
                // The bar is only made visible on StartUpload; ReportDownloadProgress hides it
                // again once the download reaches 1.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.ShowProgress = true;
                });
                //开始上传
                UpdateProgress(0, ResourceHelper.FindKey("UploadingStarted") ?? "");
            }
            else if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Completed)//文件上传成功，开始文件下载
            {
                UpdateProgress(0, ResourceHelper.FindKey("Downloading") ?? "");
                if (string.IsNullOrEmpty(message.FileUrl))
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ReportMessage = ResourceHelper.FindKey("DownloadUrlEmpty") ?? "";
                    });
                    return;
                }
                // Download and parsing run off the UI thread; the helper gets
                // ReportDownloadProgress for progress, ReadVdrFile for the downloaded path and a
                // callback that posts DownloadFailed.
                Task.Factory.StartNew(() =>
                {
                    // Saved in the temp folder under the last segment of the URL, so a later
                    // download with the same name overwrites it.
                    string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(message.FileUrl));
                    FileDownloadHelper.DownloadFile(message.FileUrl, file, message.FileSize, ReportDownloadProgress, ReadVdrFile, () =>
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ReportMessage = ResourceHelper.FindKey("DownloadFailed");
                        });
                    });
                });
            }
        }

        /// <summary>
        /// Walks the file as a sequence of blocks. Each block starts with a RecordBlockDefineSeg_S
        /// header whose big-endian BlockSize, times 16 minus 6, gives the bytes that follow it.
        /// Only blocks with MFmt 0x24 and SFmt 0x01 become rows; the others are read and discarded
        /// so the stream stays aligned on the next header.
        /// </summary>
        private void ReadVdrFile(string filePath)
        {
            CommonHelper.Info("read vdr file : " + filePath);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsLoadingFile = true;
            });
            int dataRecordSize = Marshal.SizeOf(typeof(StartingRecordBlock_S));
            int blockSize = Marshal.SizeOf(typeof(RecordBlockDefineSeg_S));
            int driverInfoSize = Marshal.SizeOf(typeof(DriverInfoRecord_S));
            // Two unmanaged buffers are reused for every block and freed in the finally below,
            // whether parsing ends normally or throws.
            IntPtr ptrDataBlock = Marshal.AllocHGlobal(blockSize);
            IntPtr ptDriveinfo = Marshal.AllocHGlobal(driverInfoSize);
            int currentCount = 0;
            // Reading runs on a worker task, after an import or a download, so a file that
            // cannot be parsed is reported here rather than left to the task.
            try
            {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(fs, Encoding.ASCII))
                {
                    // A short header at the end of the file returns fewer bytes than blockSize,
                    // and the copy below then throws into the catch.
                    while (reader.BaseStream.Position != reader.BaseStream.Length)
                    {
                        byte[] bData = reader.ReadBytes(blockSize);
                        Marshal.Copy(bData, 0, ptrDataBlock, blockSize);
                        RecordBlockDefineSeg_S en = (RecordBlockDefineSeg_S)Marshal.PtrToStructure(ptrDataBlock, typeof(RecordBlockDefineSeg_S));
                        // BlockSize is stored in network byte order; the cast keeps the swapped
                        // value as an unsigned 16-bit count.
                        int blockSizes = (ushort)IPAddress.NetworkToHostOrder(en.BlockSize);
                        if (en.SFmt == 0xFB)
                        {
                            IntPtr ptDataRecord = Marshal.AllocHGlobal(dataRecordSize);
                            // Worked example: a raw size of 2 gives 2 * 16 - 6 = 26 bytes to read
                            // after the header.
                            blockSizes = blockSizes * 16 - 6;
                            var content = reader.ReadBytes(blockSizes);
                            // Copies at most the struct's size, so a short or longer payload still
                            // fills the struct without overrunning the buffer.
                            Marshal.Copy(content, 0, ptDataRecord, Math.Min(content.Length, dataRecordSize));
                            StartingRecordBlock_S startingRecordBlock = (StartingRecordBlock_S)Marshal.PtrToStructure(ptDataRecord, typeof(StartingRecordBlock_S));
                            // The per-block buffer is freed right away, since only the two shared
                            // buffers are covered by the finally.
                            Marshal.FreeHGlobal(ptDataRecord);
                        }
                        else if (en.MFmt == 0x24 && en.SFmt == 0x01 && en.SFmt != 0xFC && en.SFmt != 0xFE)
                        {
                            blockSizes = blockSizes * 16 - 6;
                            // The record body starts with a fixed DriverInfoRecord_S; the rest of
                            // the block, minus one trailing byte read later, is the photo.
                            var content = reader.ReadBytes(driverInfoSize);
                            Marshal.Copy(content, 0, ptDriveinfo, driverInfoSize);
                            DriverInfoRecord_S driverInfo = (DriverInfoRecord_S)Marshal.PtrToStructure(ptDriveinfo, typeof(DriverInfoRecord_S));
                            var photoBytes = reader.ReadBytes(blockSizes - driverInfoSize - 1);
                            // The photo ends at the first zero byte found in its last 15 bytes, or
                            // at its full length if none is zero. For 1000 bytes with a zero at
                            // index 990, the JPEG keeps bytes 0 to 989.
                            int validLength = photoBytes.Length - 15;
                            for (; validLength < photoBytes.Length; validLength++)
                            {
                                if (photoBytes[validLength] == 0)
                                {
                                    break;
                                }
                            }
                            var jpg = photoBytes.Take(validLength).ToArray();
                            string license = driverInfo.DriverLicense.BytesToString(Encoding.Default);
                            DateTime time = driverInfo.DriverLicenseTime.BcdToDateTime();
                            // The image name joins the sanitized licence number and the licence
                            // time, so two records with the same pair write to the same file.
                            string img = Path.Combine(Path.GetTempPath(), $"{ToFileNamePart(license)}_{time:yyyyMMddHHmmss}.jpg");
                            using (MemoryStream memStream = new MemoryStream(jpg))
                            {
                                using (FileStream fileStream = new FileStream(img, FileMode.Create))
                                {
                                    memStream.WriteTo(fileStream);
                                }
                            }
                            // Ids count only accepted records, starting at 1 for each file read.
                            currentCount++;
                            DrivingDataModel24 model = new DrivingDataModel24
                            {
                                Id = currentCount,
                                DriverLicenseNum = license,
                                Smft = en.SFmt.ToString(),
                                DTime = time.ToString("yyyy-MM-dd HH:mm:ss"),
                                Name = driverInfo.DriverName.BytesToString(Encoding.Default),
                                ImgUrl = img,
                            };
                            // Consumes the trailing byte that was left out of the photo length, so
                            // the next header starts at the right offset.
                            reader.ReadByte();
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                QueryResultDataSource24.Add(model);
                            });
                        }
                        else
                        {
                            blockSizes = blockSizes * 16 - 6;
                            reader.ReadBytes(blockSizes);
                        }
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                CommonHelper.Info("read vdr file failed : " + ex.Message);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoadingFile = false;
                    ShowTip(ex.Message);
                });
                return;
            }
            finally
            {
                Marshal.FreeHGlobal(ptDriveinfo);
                Marshal.FreeHGlobal(ptrDataBlock);
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsLoadingFile = false;
            });

            CommonHelper.Info("end read vdr file : " + filePath);
        }

        /// <summary>
        /// Replaces every character that is invalid in a file name with '_', e.g. "A/B" becomes
        /// "A_B"; null or empty is returned as given.
        /// </summary>
        private static string ToFileNamePart(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            char[] invalidChars = Path.GetInvalidFileNameChars();
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                builder.Append(invalidChars.Contains(c) ? '_' : c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Values of 1 or more mean the download is finished, which hides the bar and shows
        /// Downloaded instead of a percentage.
        /// </summary>
        private void ReportDownloadProgress(double p)
        {
            if (p >= 1)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ShowProgress = false;
                });
                UpdateProgress(p, ResourceHelper.FindKey("Downloaded") ?? "");
                return;
            }
            UpdateProgress(p, $"{ResourceHelper.FindKey("Downloading")}({p:p1})");
        }
        /// <summary>
        /// Every progress change goes through here so both properties are set together on the UI
        /// thread, whatever thread reports it.
        /// </summary>
        private void UpdateProgress(double progress, string tip)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ReportMessage = tip;
                ReportProgress = progress;
            });
        }

        /// <summary>
        /// Clears the previous rows before either path runs. The new-standard path only records the
        /// file id and length for the upload handler and adds no rows itself.
        /// </summary>
        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }
            QueryResultDataSource24.Clear();
            string orginalCmd = jsonData.GetToken<string>("$.orginalCmd");
            _isNewStandard2021 = orginalCmd == "getVehicleDrivingRecorderFile";
            if (_isNewStandard2021)//2021新标准
            {
                _fileId = jsonData.GetToken<string>("$.data.guid");
                JArray jFiles = jsonData.GetToken<JArray>("$.data.item");
                if (jFiles == null)
                {
                    return;
                }
                // If several items share the file type, the last one's length wins; if none match,
                // the previous length stays.
                jFiles.ToList()?.ForEach(file =>
                {
                    if (file.GetToken<int>("$.fileType") == _fileType)
                    {
                        _fileLen = file.GetToken<long>("$.fileLen");
                    }
                });
            }
            else//旧标准
            {
                LoadOldVersionData(jsonData);
            }
        }

        /// <summary>
        /// Fills the start-block data through the base class, then adds one row per entry of
        /// data.dataBlocks in the order given.
        /// </summary>
        private void LoadOldVersionData(JObject jsonData)
        {
            int dataTypeVdr = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != dataTypeVdr)
            {
                return;
            }
            LoadStartBlock(jsonData);
            JArray drivingInfos = jsonData.GetToken<JArray>("$.data.dataBlocks");
            if (drivingInfos == null)
            {
                return;
            }
            foreach (JToken info in drivingInfos)
            {
                DrivingDataModel24 model = new DrivingDataModel24
                {
                    DriverLicenseNum = info.GetToken<string>("$.driverLicenceNumber"),
                    Smft = info.GetToken<string>("$.smft"),
                    DTime = info.GetToken<string>("$.datetime"),
                    Name = info.GetToken<string>("$.name"),
                    ImgUrl = info.GetToken<string>("$.url"),
                };
                QueryResultDataSource24.Add(model);
            }
        }

        /// <summary>
        /// Reset runs before the task starts, so old state is cleared before any parsed row is
        /// posted.
        /// </summary>
        public override void ImportVdrFile(string filePath)
        {
            Reset();
            Task.Factory.StartNew(() =>
            {
                ReadVdrFile(filePath);
            });
        }

        /// <summary>
        /// Exports two tables, the start block first and then the driver rows. Column order here
        /// must match the dr[0] to dr[3] indexes below.
        /// </summary>
        public override void Export()
        {
            if (!QueryResultDataSource24.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }
            DataTable startBlockTable = GetStartBlockDataTable();
            DataTable collectTable = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType24"));
            collectTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Time")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Name")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicenseNum")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Url")),
            });
            foreach (DrivingDataModel24 item in QueryResultDataSource24)
            {
                DataRow dr = collectTable.NewRow();
                dr[0] = item.DTime;
                dr[1] = item.Name;
                dr[2] = item.DriverLicenseNum;
                dr[3] = item.ImgUrl;
                collectTable.Rows.Add(dr);
            }
            ExportDatasModel model = new ExportDatasModel
            {
                FileName = $"{ResourceHelper.FindKey("JtDrivingDataCollect_DataType24")}_{DateTime.Now:yyyyMMddHHmmss}",
                Datas = new List<DataTable> { startBlockTable, collectTable },
            };
            // Writing the tables is left to whoever handles ExportDatasEvent; the file name ends
            // with the local time to the second.
            this._eventAggregator.GetEvent<ExportDatasEvent>().Publish(model);
        }
    }
}
