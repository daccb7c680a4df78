/*
 * Shows driving recorder log records of data type 0x25 and exports them. LoadData picks one of two
 * paths from the device reply. For the "getVehicleDrivingRecorderFile" command it stores the file
 * guid and expected length, and upload events carrying that guid then drive the progress text
 * until a completed upload is downloaded to the temp folder and parsed by ReadVdrFile. Older
 * replies carry the records inline and fill the list directly, and ImportVdrFile parses a local
 * file the same way. Rows land in QueryResultDataSource25 on the UI thread, and Export publishes
 * them with the start block table.
 */
using Newtonsoft.Json.Linq;
using NewClientWpf.Data.DrivingRecorder;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    /// <summary>
    /// 标准中是25   其实是37
    /// </summary>
    public class ExerciseDataViewModel25 : HeiBiaoExerciseDataBase
    {
        /// <summary>
        /// Set by each LoadData call from the reply's orginalCmd; true selects the file upload and
        /// download path.
        /// </summary>
        private bool _isNewStandard2021;
        /// <summary>
        /// Guid of the file the device is uploading, taken from the reply; upload messages with any
        /// other FileId are ignored, and Reset sets it to empty.
        /// </summary>
        private string _fileId;
        /// <summary>
        /// Expected byte length of the 0x25 file from the reply; while it is 0, Uploading messages
        /// are dropped, which also avoids a division by zero.
        /// </summary>
        private long _fileLen;
        private double _reportProgress;
        private string _reportMessage;
        private bool _showProgress;
        /// <summary>
        /// File type looked up in the reply's item list to find the expected length.
        /// </summary>
        private int _fileType = 0x25;

        public ExerciseDataViewModel25()
        {
            // LoadOldVersionData compares the reply's dataType with this value and ignores replies
            // for other types.
            DataType = 0x25;
            QueryResultDataSource25 = new System.Collections.ObjectModel.ObservableCollection<DrivingDataModel25>();
            // The subscription stays active until Unload removes it.
            Subscribe();
        }

        public System.Collections.ObjectModel.ObservableCollection<DrivingDataModel25> QueryResultDataSource25 { get; set; }
        /// <summary>
        /// 报表
        /// </summary>
        public double ReportProgress
        {
            get { return _reportProgress; }
            set { SetProperty(ref _reportProgress, value); }
        }
        public string ReportMessage
        {
            get { return _reportMessage; }
            set { SetProperty(ref _reportMessage, value); }
        }
        public bool ShowProgress
        {
            get { return _showProgress; }
            set { SetProperty(ref _showProgress, value); }
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Subscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }

        /// <summary>
        /// UI-bound properties are set only through the dispatcher, so this handler can run off the
        /// UI thread.
        /// </summary>
        private void OnRecievedReportDrivingRecorderFileUploadMessage(DrivingRecorderFileUploadMessage message)
        {
            // Filters out uploads belonging to other requests or other view models.
            if(_fileId != message.FileId)
            {
                return;
            }
            if(message.UploadStatus == DrivingRecorderFileUploadMsgType.Failed)
            {
                // The bar drops to 0, and the text shows the percentage reached before the
                // failure.
                UpdateProgress(0, string.Format("{0}({1:p0})", ResourceHelper.FindKey("UploadingFailed"), ReportProgress));
            }
            else if(message.UploadStatus == DrivingRecorderFileUploadMsgType.Uploading)
            {
                if (_fileLen == 0)
                {
                    return;
                }
                // Fraction of the expected length received so far, e.g. 512000 of 1024000 bytes
                // gives 0.5; the percentage in the text comes from ReportProgress as last set, not
                // from this value.
                float progress = message.FileSize * 1.0f / _fileLen;
                UpdateProgress(progress, string.Format("{0}({1:p0})", ResourceHelper.FindKey("Uploading"), ReportProgress));
                // Once the reported size equals the expected length, the bar is forced to 1 and
                // the text switches to the Uploaded string.
                if(_fileLen == message.FileSize)
                {
                    UpdateProgress(1, ResourceHelper.FindKey("Uploaded") ?? "");
                }
            }
            else if(message.UploadStatus == DrivingRecorderFileUploadMsgType.StartUpload)
            {
                // The progress area becomes visible at upload start; ReportDownloadProgress hides
                // it again once the download reaches 1.
                DispatcherHelper.CheckBeginInvokeOnUI(() => ShowProgress = true);
                UpdateProgress(0, ResourceHelper.FindKey("UploadingStarted") ?? "");
            }
            else if(message.UploadStatus == DrivingRecorderFileUploadMsgType.Completed)
            {
                // A completed upload starts the download phase, beginning at 0.
                UpdateProgress(0, ResourceHelper.FindKey("Downloading") ?? "");
                // Without a URL there is nothing to fetch, so only a message is shown and no file
                // is read.
                if (string.IsNullOrEmpty(message.FileUrl))
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => ReportMessage = ResourceHelper.FindKey("DownloadUrlEmpty") ?? "");
                    return;
                }
                // The download and the following parse run on a worker task, so the handler
                // returns at once.
                Task.Factory.StartNew(() =>
                {
                    // The file is saved in the temp folder under the last segment of the URL.
                    string filePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(message.FileUrl));

                    // The callbacks passed are ReportDownloadProgress for progress, ReadVdrFile to
                    // parse the saved path, and a lambda that shows DownloadFailed.
                    FileDownloadHelper.DownloadFile(message.FileUrl, filePath, message.FileSize, ReportDownloadProgress, ReadVdrFile, () =>
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() => ReportMessage = ResourceHelper.FindKey("DownloadFailed"));
                    });
                });

            }
        }

        /// <summary>
        /// Parses a block-structured recorder file and appends one row per 0x25 log record. Each
        /// block begins with a RecordBlockDefineSeg_S header whose BlockSize, counted in 16-byte
        /// units, sets how many body bytes follow (BlockSize * 16 - 6). Every branch consumes
        /// exactly that body, so the next loop pass starts at the next header.
        /// </summary>
        private void ReadVdrFile(string filePath)
        {
            CommonHelper.Info("read vdr file : " + filePath);
            DispatcherHelper.CheckBeginInvokeOnUI(() => IsLoadingFile = true);
            // Unmanaged buffers are allocated once, reused for every block and freed in the
            // finally block.
            int sizeStartingRecordBlock = Marshal.SizeOf(typeof(StartingRecordBlock_S));
            int sizeRecordBlockDefineSeg_S = Marshal.SizeOf(typeof(RecordBlockDefineSeg_S));
            int sizeLogRecord = Marshal.SizeOf(typeof(LogRecord_S));
            var ptrLogRecord = Marshal.AllocHGlobal(sizeLogRecord);
            IntPtr ptrBlockSeg = Marshal.AllocHGlobal(sizeRecordBlockDefineSeg_S);
            int index = 0;
            try
            {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs, System.Text.Encoding.ASCII))
                {
                    // Reads until the stream ends; if fewer bytes than a header remain,
                    // Marshal.Copy throws and the catch ends the read.
                    while (br.BaseStream.Position != br.BaseStream.Length)
                    {
                        Marshal.Copy(br.ReadBytes(sizeRecordBlockDefineSeg_S), 0, ptrBlockSeg, sizeRecordBlockDefineSeg_S);
                        RecordBlockDefineSeg_S blockSeg = (RecordBlockDefineSeg_S)Marshal.PtrToStructure(ptrBlockSeg, typeof(RecordBlockDefineSeg_S));
                        // BlockSize is stored big-endian, so it is converted to host order, and
                        // the ushort cast keeps it non-negative; e.g. BlockSize 2 gives a body of
                        // 2 * 16 - 6 = 26 bytes.
                        int blockSegSize = (ushort)IPAddress.NetworkToHostOrder(blockSeg.BlockSize);
                        // Sub format 0xfb marks the starting record block; its body is read into
                        // its own temporary buffer so the stream stays aligned.
                        if (blockSeg.SFmt == 0xfb)
                        {
                            IntPtr ptrStartingRecordBlock = Marshal.AllocHGlobal(sizeStartingRecordBlock);
                            blockSegSize = blockSegSize * 16 - 6;
                            CopyToBuffer(br.ReadBytes(blockSegSize), ptrStartingRecordBlock, sizeStartingRecordBlock);
                            Marshal.PtrToStructure(ptrStartingRecordBlock, typeof(StartingRecordBlock_S));
                            Marshal.FreeHGlobal(ptrStartingRecordBlock);
                        }
                        else if (blockSeg.MFmt == 0x25 && blockSeg.SFmt != 0xfc && blockSeg.SFmt != 0xfe)
                        {
                            blockSegSize = blockSegSize * 16 - 6;
                            // CopyToBuffer copies at most sizeLogRecord bytes, so a longer body is
                            // cut to the struct size.
                            CopyToBuffer(br.ReadBytes(blockSegSize), ptrLogRecord, sizeLogRecord);
                            LogRecord_S log = (LogRecord_S)Marshal.PtrToStructure(ptrLogRecord, typeof(LogRecord_S));

                            // Numbers only the rows added, starting at 1; skipped blocks do not
                            // advance it.
                            index++;
                            DrivingDataModel25 model25 = new DrivingDataModel25()
                            {
                                Id = index,
                                LogTime = log.CreateTime.BcdToDateTime().ToString("yyyy-MM-dd HH:mm:ss"),
                                LogType = GetLogType(blockSeg.SFmt),
                                LogDesc = GetLogContent(log.LogContent, blockSeg.SFmt)
                            };
                            // The list is bound to the UI, so rows are added through the
                            // dispatcher; model25 is a fresh local each pass, so each queued add
                            // captures its own row.
                            DispatcherHelper.CheckBeginInvokeOnUI(() => QueryResultDataSource25.Add(model25));
                        }
                        else
                        {
                            // Blocks of other formats are consumed without parsing.
                            blockSegSize = blockSegSize * 16 - 6;
                            br.ReadBytes(blockSegSize);
                        }
                        // Pauses at least 1 ms per block, so a file with 1000 blocks takes at
                        // least about a second to read.
                        Thread.Sleep(1);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // On any read or parse error, rows added so far stay, the loading flag is cleared
                // and the message is shown; the finally block still frees both buffers.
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
                Marshal.FreeHGlobal(ptrBlockSeg);
                Marshal.FreeHGlobal(ptrLogRecord);
            }
            // Reached only after a full read without exceptions.
            DispatcherHelper.CheckBeginInvokeOnUI(() => IsLoadingFile = false);
            CommonHelper.Info("end read vdr file : " + filePath);
            
        }

        /// <summary>
        /// Math.Min keeps the copy inside the buffer; e.g. a 26-byte body into a 20-byte struct
        /// copies 20 bytes, and a shorter body leaves the remaining buffer bytes unchanged.
        /// </summary>
        private static void CopyToBuffer(byte[] bytes, IntPtr buffer, int bufferSize)
        {
            Marshal.Copy(bytes, 0, buffer, Math.Min(bytes.Length, bufferSize));
        }

        /// <summary>
        /// 获取日志内容
        /// </summary>
        /// <param name="logBytes"></param>
        /// <param name="sfmt"></param>
        /// <returns></returns>
        private string GetLogContent(byte[] logBytes, int sfmt)
        {
            // Only sub formats 0x21 through 0x28 (40 is decimal for 0x28) carry decodable content;
            // every other code gets an empty description even though GetLogType may name it.
            if(sfmt < 0x21 || sfmt > 40)
            {
                return string.Empty;
            }
            if(sfmt == 0x21 || sfmt == 0x22)
            {
                //string
                return logBytes.BytesToString(System.Text.Encoding.Default);
            }
            if (sfmt == 0x23)
            {
                //IC卡号 unsigned char 17
                return logBytes.Take(17).ToArray().BytesToString(System.Text.Encoding.ASCII);
            }
            if(sfmt == 0x24)
            {
                //unsigned char 6
                //培训教练员代码 HEX码
                return logBytes.Take(6).ToArray().ConvertBcdBytesToIntString();
            }
            // Two big-endian bytes as an unsigned number; bytes 00 05 give 5, and the ushort cast
            // turns FF FF into 65535 rather than -1.
            if (sfmt == 0x25)
            {
                //段下标加1 unsigned short
                return ((ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(logBytes.Take(2).ToArray(), 0))).ToString();
            }
            // Six BCD bytes form the time.
            if(sfmt == 0x26 || sfmt == 0x28)
            {
                //starttime endtime
                return logBytes.Take(6).ToArray().BcdToDateTime().ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (sfmt == 0x27)
            {
                // Marshal.Copy needs at least size bytes here, so a shorter log content throws,
                // and ReadVdrFile's catch reports it.
                int size = Marshal.SizeOf(typeof(UniqueIdentity_S));
                byte[] bytes = logBytes.Take(size).ToArray();
                IntPtr ptr = Marshal.AllocHGlobal(size);
                Marshal.Copy(bytes, 0, ptr, size);
                UniqueIdentity_S log = (UniqueIdentity_S)Marshal.PtrToStructure(ptr, typeof(UniqueIdentity_S));
                List<string> items = new List<string>();
                items.Add(ResourceHelper.FindKey("UniqueCode_FactoryAuthCode") + ":" + log.FactoryAuthCode.BytesToString(System.Text.Encoding.ASCII));
                items.Add(ResourceHelper.FindKey("UniqueCode_AuthProductModel") + ":" + log.AuthProductModel.BytesToString(System.Text.Encoding.ASCII));
                // Year, month and day are BCD with a two-digit year; e.g. year 0x19, month 0x03,
                // day 0x07 gives 2019-03-07.
                items.Add(string.Format("{0}:{1}-{2:D2}-{3:D2}", ResourceHelper.FindKey("UniqueCode_CreateTime"), log.ProductYear.ConvertBCDToInt() + 2000, log.ProductMonth.ConvertBCDToInt(), log.ProductDay.ConvertBCDToInt()));
                items.Add(ResourceHelper.FindKey("UniqueCode_SerialNum") + ":" + log.SerialNum.ConvertBcdBytesToIntString());
                items.Add(ResourceHelper.FindKey("UniqueCode_Manufactcher") + ":" + log.Manufactcher.BytesToString(System.Text.Encoding.ASCII));
                items.Add(ResourceHelper.FindKey("UniqueCode_ProductModel") + ":" + log.ProductModel.BytesToString(System.Text.Encoding.ASCII));
                // The labelled fields are joined with commas into a single description.
                return items.JoinTogether(',');
            }
            return string.Empty;
        }

        /// <summary>
        /// 报告下载进度
        /// </summary>
        private void ReportDownloadProgress(double p)
        {
            // p is a fraction where 1 means done; reaching it hides the progress area.
            if(p >= 1)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => ShowProgress = false);
                UpdateProgress(p, ResourceHelper.FindKey("Downloaded") ?? "");
            }
            else
            {
                // Shows the percentage with one decimal, e.g. 0.256 appears as about 25.6 %.
                UpdateProgress(p, string.Format("{0}({1:p1})", ResourceHelper.FindKey("Downloading"), p));
            }
        }

        /// <summary>
        /// 设置进度状态 进度和提示信息
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="tip"></param>
        private void UpdateProgress(double progress, string tip)
        {
            // Both values change in one dispatched action, so text and bar stay in step, and this
            // can be called from the download task.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ReportMessage = tip;
                ReportProgress = progress;
            });
        }

        /// <summary>
        /// Maps a block sub format to a localized type name; codes not listed give an empty string.
        /// </summary>
        private string GetLogType(int logType)
        {
            string logTypeString = string.Empty;
            switch(logType)
            {
                case 0x11:
                    logTypeString = ResourceHelper.FindKey("LogSfmt11");
                    break;
                case 0x12:
                    logTypeString = ResourceHelper.FindKey("LogSfmt12");
                    break;
                case 0x21:
                    logTypeString = ResourceHelper.FindKey("LogSfmt21");
                    break;
                case 0x22:
                    logTypeString = ResourceHelper.FindKey("LogSfmt22");
                    break;
                case 0x23:
                    logTypeString = ResourceHelper.FindKey("LogSfmt23");
                    break;
                case 0x24:
                    logTypeString = ResourceHelper.FindKey("LogSfmt24");
                    break;
                case 0x25:
                    logTypeString = ResourceHelper.FindKey("LogSfmt25");
                    break;
                case 0x26:
                    logTypeString = ResourceHelper.FindKey("LogSfmt26");
                    break;
                case 0x27:
                    logTypeString = ResourceHelper.FindKey("LogSfmt27");
                    break;
                case 0x28:
                    logTypeString = ResourceHelper.FindKey("LogSfmt28");
                    break;
                case 0x31:
                    logTypeString = ResourceHelper.FindKey("LogSfmt31");
                    break;
                case 0x32:
                    logTypeString = ResourceHelper.FindKey("LogSfmt32");
                    break;
                case 0x33:
                    logTypeString = ResourceHelper.FindKey("LogSfmt33");
                    break;
                case 0x34:
                    logTypeString = ResourceHelper.FindKey("LogSfmt34");
                    break;
                case 0x35:
                    logTypeString = ResourceHelper.FindKey("LogSfmt35");
                    break;
                case 0x36:
                    logTypeString = ResourceHelper.FindKey("LogSfmt36");
                    break;
                case 0x41:
                    logTypeString = ResourceHelper.FindKey("LogSfmt41");
                    break;
                case 0x42:
                    logTypeString = ResourceHelper.FindKey("LogSfmt42");
                    break;
                case 0x43:
                    logTypeString = ResourceHelper.FindKey("LogSfmt43");
                    break;
                case 0x44:
                    logTypeString = ResourceHelper.FindKey("LogSfmt44");
                    break;
                case 0x45:
                    logTypeString = ResourceHelper.FindKey("LogSfmt45");
                    break;
                case 0x46:
                    logTypeString = ResourceHelper.FindKey("LogSfmt46");
                    break;
                case 0x51:
                    logTypeString = ResourceHelper.FindKey("LogSfmt51");
                    break;
                case 0x52:
                    logTypeString = ResourceHelper.FindKey("LogSfmt52");
                    break;
                case 0x61:
                    logTypeString = ResourceHelper.FindKey("LogSfmt61");
                    break;
                case 0x62:
                    logTypeString = ResourceHelper.FindKey("LogSfmt62");
                    break;
            }
            return logTypeString;
        }

        /// <summary>
        /// 加载设备返回的提取驾驶记录仪数据的参数值.
        /// </summary>
        /// <param name="jsonData">设备返回的提取驾驶记录仪指定类型的数据的参数值</param>
        public override void LoadData(JObject jsonData)
        {
            // A null reply leaves the current list untouched.
            if (jsonData == null)
                return;

            // Every non-null reply clears earlier rows before either path fills it again.
            QueryResultDataSource25.Clear();

            string orginalCmd = jsonData.GetToken<string>(@"$.orginalCmd");
            _isNewStandard2021 = orginalCmd == "getVehicleDrivingRecorderFile";
            if (_isNewStandard2021)
            {
                // This guid is matched against FileId in later upload messages.
                _fileId = jsonData.GetToken<string>(@"$.data.guid");
                var items = jsonData.GetToken<JArray>(@"$.data.item");
                if (items == null)
                {
                    return;
                }
                // If several items have file type 0x25, the last one's length wins; if none match,
                // _fileLen keeps its previous value.
                items.ToList()?.ForEach(file =>
                {
                    if(file.GetToken<int>(@"$.fileType") == _fileType)
                    {
                        _fileLen = file.GetToken<long>(@"$.fileLen");
                    }
                });
            }
            else
            {
                // Older replies carry the log rows inline, so no upload or download takes place.
                LoadOldVersionData(jsonData);
            }
        }

        private void LoadOldVersionData(JObject jsonData)
        {
            int dataTYpe = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != dataTYpe)
                return;

            // The start block is loaded before the rows, and only for a matching data type.
            LoadStartBlock(jsonData);

            var dataBlocks = jsonData.GetToken<JArray>("$.data.dataBlocks");
            if (dataBlocks == null)
                return;

            #region 设备返回的数据和标准数据协议中的有些区别  此处加载列表数据

            // Rows on this path take the device's own smft, time and description strings; Id and
            // LogType keep their defaults.
            foreach (var item in dataBlocks)
            {
                var drivingDataModel25 = new DrivingDataModel25()
                {
                    Smft = item.GetToken<string>("$.smft"),
                    LogTime = item.GetToken<string>("$.datetime"),
                    LogDesc = item.GetToken<string>("$.logDesc")
                };

                QueryResultDataSource25.Add(drivingDataModel25);
            }

            #endregion
        }

        /// <summary>
        /// 导入文件
        /// </summary>
        /// <param name="filePath"></param>
        public override void ImportVdrFile(string filePath)
        {
            // Clears earlier rows and the upload state, then parses on a worker task; rows appear
            // as the dispatcher runs the queued adds.
            Reset();
            Task.Factory.StartNew(() => ReadVdrFile(filePath));
        }

        /// <summary>
        /// 导出
        /// </summary>
        public override void Export()
        {
            // With no rows, only a tip is shown and nothing is published.
            if (!QueryResultDataSource25.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            // The start block table comes first in the exported list, followed by the log rows.
            var dtStartData = GetStartBlockDataTable();
            var dtNormalData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType25"));
            dtNormalData.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("IndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_LogTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_LogType")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_LogDesc"))
            });

            foreach (var model in QueryResultDataSource25)
            {
                var dataRow = dtNormalData.NewRow();
                // Cells are filled by position, matching the column order above.
                dataRow[0] = model.Id;
                dataRow[1] = model.LogTime;
                dataRow[2] = model.LogType;
                dataRow[3] = model.LogDesc;
                dtNormalData.Rows.Add(dataRow);
            }

            var exportModel = new ExportDatasModel
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}",
                    ResourceHelper.FindKey("JtDrivingDataCollect_DataType25"), DateTime.Now),
                Datas = new List<DataTable>()
                {
                    dtStartData,
                    dtNormalData
                }
            };
            // Writing the file is left to subscribers of ExportDatasEvent.
            _eventAggregator.GetEvent<ExportDatasEvent>().Publish(exportModel);
        }

        /// <summary>
        /// 清空
        /// </summary>
        public override void Reset()
        {
            // Clears rows, progress text and the expected file identity and length, so later
            // upload messages for the earlier guid no longer match.
            QueryResultDataSource25.Clear();
            ReportMessage = string.Empty;
            ReportProgress = 0;
            _fileId = string.Empty;
            _fileLen = 0;
        }

        public override void Unload()
        {
            // After this, upload messages no longer reach this view model.
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Unsubscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }
    }
}
