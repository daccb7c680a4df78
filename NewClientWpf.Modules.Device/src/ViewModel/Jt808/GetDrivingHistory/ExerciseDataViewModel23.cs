/*
 * Shows, loads and exports driver-identity records (data type 35) for one driving-recorder query
 * view. New-standard replies keep only the file guid and expected length. Later upload events with
 * that guid drive the progress display and, on completion, a background download whose file
 * ReadVdrFile parses block by block into rows added on the UI thread. Old-standard replies are
 * read straight from JSON data blocks, and ImportVdrFile parses a local file the same way as a
 * download. `_fileId`, `_fileLen` and `QueryResultDataSource23` are shared by these paths, and
 * Unload must be called to drop the event subscription made in the constructor.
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
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Text;
using System.Data;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    /// <summary>
    /// 数据类型24：驾驶人身份记录数据
    /// </summary>
    public class ExerciseDataViewModel23 : HeiBiaoExerciseDataBase
    {
        #region 字段

        /// <summary>
        /// 是否为201开始的2021新标准
        /// </summary>
        private bool _isNewStandard2021;
        /// <summary>
        /// Guid taken from a new-standard reply; upload events whose FileId differs are ignored,
        /// and Reset sets it to the empty string.
        /// </summary>
        private string _fileId;
        /// <summary>
        /// Expected byte length of the type-35 file, used as the upload progress denominator; 0
        /// means unknown, and Uploading events are then skipped.
        /// </summary>
        private long _fileLen;
        private double _reportProgress;
        private string _reportMessage;
        private bool _showProgress;

        /// <summary>
        /// File type searched for in the reply's data.item list to find `_fileLen`.
        /// </summary>
        private int _fileType = 35;

        #endregion

        #region 构造

        /// <summary>
        /// DataType 35 is what LoadOldVersionData compares against the reply's dataType, and the
        /// constructor subscribes at once, so every instance needs a matching Unload.
        /// </summary>
        public ExerciseDataViewModel23()
        {
            DataType = 35;

            QueryResultDataSource23 = new ObservableCollection<DrivingDataModel23>();

            Subscribe();
        }




        #endregion

        /// <summary>
        /// 查询结果数据源
        /// </summary>
        public ObservableCollection<DrivingDataModel23> QueryResultDataSource23 { get; set; }


        /// <summary>
        /// 上报进度
        /// </summary>
        public double ReportProgress
        {
            get => _reportProgress;
            set => SetProperty(ref _reportProgress, value);
        }

        /// <summary>
        /// 上报消息
        /// </summary>
        public string ReportMessage
        {
            get => _reportMessage;
            set => SetProperty(ref _reportMessage, value);
        }

        /// <summary>
        /// Set true when an upload starts and false once the download reports a fraction of at
        /// least 1.
        /// </summary>
        public bool ShowProgress
        {
            get => _showProgress;
            set => SetProperty(ref _showProgress, value);
        }







        #region IImportBinFile, IExport



        private void Subscribe()
        {
            // The same method group is passed to Unsubscribe in Unload, so both refer to this
            // handler.
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Subscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }

        private void OnRecievedReportDrivingRecorderFileUploadMessage(DrivingRecorderFileUploadMessage message)
        {
            // Only the transfer started by the last new-standard LoadData is tracked; messages for
            // other files are dropped.
            if (_fileId != message.FileId)
            {
                return;
            }
            switch (message.UploadStatus)
            {
                case DrivingRecorderFileUploadMsgType.Failed:
                    // The interpolated text is built before UpdateProgress runs, so it shows the
                    // bar's previous value, e.g. 0.42 gives about "(42%)", while the bar itself
                    // drops to 0.
                    UpdateProgress(0, $"{ResourceHelper.FindKey("UploadingFailed")}({ReportProgress:p0})");
                    break;
                case DrivingRecorderFileUploadMsgType.Uploading:
                    if (_fileLen == 0)
                        return;
                    // Fraction of bytes uploaded, e.g. FileSize 5120 of 10240 gives 0.5; as in the
                    // Failed case, the text shows the value from before this update.
                    var progress = message.FileSize * 1f / _fileLen;
                    UpdateProgress(progress, $"{ResourceHelper.FindKey("Uploading")}({ReportProgress:p0})");
                    // When the reported size equals the expected length the bar is forced to 1
                    // with the "Uploaded" text, replacing the update just made.
                    if (_fileLen == message.FileSize)
                    {
                        UpdateProgress(1, $"{ResourceHelper.FindKey("Uploaded")}");
                    }
                    break;
                case DrivingRecorderFileUploadMsgType.StartUpload:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ShowProgress = true;
                    });
                    // The bar restarts at 0 for the upload phase.
                    UpdateProgress(0, $"{ResourceHelper.FindKey("UploadingStarted")}");
                    break;
                case DrivingRecorderFileUploadMsgType.Completed:
                    // Completed switches to the download phase with the bar reset to 0.
                    UpdateProgress(0, $"{ResourceHelper.FindKey("Downloading")}");
                    // Without a URL there is nothing to download, so only the message is set and
                    // parsing never starts.
                    if (string.IsNullOrEmpty(message.FileUrl))
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ReportMessage = $"{ResourceHelper.FindKey("DownloadUrlEmpty")}";
                        });
                        return;
                    }
                    // Download and parsing run on a worker task so the event handler returns
                    // immediately.
                    Task.Factory.StartNew(() =>
                    {
                        // The temp file is named after the last segment of the URL, e.g.
                        // ".../abc.vdr" becomes abc.vdr in the temp folder.
                        string filePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(message.FileUrl));
                        // The helper is given the progress callback, ReadVdrFile as the handler
                        // taking the file path, and a failure callback that only shows the
                        // DownloadFailed text.
                        FileDownloadHelper.DownloadFile(message.FileUrl, filePath, message.FileSize,
                            ReportDownloadProgress,
                            ReadVdrFile,
                            () =>
                            {
                                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    ReportMessage = ResourceHelper.FindKey("DownloadFailed");
                                });
                            });
                    });
                    break;
            }
        }

        /// <summary>
        /// 读取数据文件
        /// </summary>
        /// <param name="filePath"></param>
        private void ReadVdrFile(string filePath)
        {
            // Parses the file as a run of blocks, each a RecordBlockDefineSeg_S header followed by
            // a body whose length comes from the header. Results are posted to the UI thread, so
            // this can run on a worker task.
            CommonHelper.Info("read vdr file : " + filePath);

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // The loading flag is cleared either at the end or in the catch block.
                IsLoadingFile = true;
            });

            // The native buffers are allocated once and reused for every block; they are freed
            // once reading ends, also when it throws.
            int startBlockSize = Marshal.SizeOf(typeof(StartingRecordBlock_S));
            IntPtr recordPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(OvertimeDrivingRecord_S)));
            int drbsSize = Marshal.SizeOf(typeof(RecordBlockDefineSeg_S));
            IntPtr drbsSegPtr = Marshal.AllocHGlobal(drbsSize);

            // Counts only the driver records, starting at 1, and becomes the index column in
            // Export.
            int id = 0;
            try
            {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs, Encoding.ASCII))
                {
                    // A stream that ends inside a header makes ReadBytes return fewer than
                    // drbsSize bytes, Marshal.Copy then throws, and the catch block ends the read.
                    while (br.BaseStream.Position != br.BaseStream.Length)
                    {
                        // The header is copied into the reused native buffer, then marshalled back
                        // into a managed struct.
                        Marshal.Copy(br.ReadBytes(drbsSize), 0, drbsSegPtr, drbsSize);
                        var drbsSeg = (RecordBlockDefineSeg_S)Marshal.PtrToStructure(drbsSegPtr, typeof(RecordBlockDefineSeg_S));
                        // Swap to host order and cast to UInt16 so sizes above 32767 are not read
                        // as negative.
                        int currBlockLen = (UInt16)IPAddress.NetworkToHostOrder(drbsSeg.BlockSize);
                        // The start block is read and marshalled so its bytes are consumed and the
                        // stream stays aligned on the next header.
                        if (drbsSeg.SFmt == 251) //251: 记录仪采集的开始块
                        {
                            //读取开始块
                            IntPtr startPtr = Marshal.AllocHGlobal(startBlockSize);
                            // The header size field is turned into a body length, e.g. a
                            // host-order size of 4 gives 4 * 16 - 6 = 58 bytes to read.
                            currBlockLen = currBlockLen * 16 - 6;
                            // CopyBlock limits the copy to the struct size, so a longer body is
                            // cut off and a shorter one fills only part of the buffer.
                            CopyBlock(br.ReadBytes(currBlockLen), startPtr, startBlockSize);
                            var startBlockStruct = (StartingRecordBlock_S)Marshal.PtrToStructure(startPtr, typeof(StartingRecordBlock_S));
                            Marshal.FreeHGlobal(startPtr);
                        }
                        //35: 机动车驾驶人身份记录数据
                        else if (drbsSeg.MFmt == 35 && drbsSeg.SFmt == 1 && drbsSeg.SFmt != 252
                            && drbsSeg.SFmt != 254)
                        {
                            currBlockLen = currBlockLen * 16 - 6;
                            // The body is marshalled through the OvertimeDrivingRecord_S layout,
                            // whose licence, BCD times and position fields supply the row.
                            CopyBlock(br.ReadBytes(currBlockLen), recordPtr, Marshal.SizeOf(typeof(OvertimeDrivingRecord_S)));
                            var driverID = (OvertimeDrivingRecord_S)Marshal.PtrToStructure(recordPtr, typeof(OvertimeDrivingRecord_S));
                            id++;
                            DrivingDataModel23 model = new DrivingDataModel23
                            {
                                Id = id,
                                DriverLicenseNum = driverID.DriverLicense.BytesToString(Encoding.Default),
                                Smft = drbsSeg.SFmt.ToString(),
                                StartTime = driverID.StartTime.BcdToDateTime().ToString("yyyy-MM-dd HH:mm:ss"),
                                EndTime = driverID.EndTime.BcdToDateTime().ToString("yyyy-MM-dd HH:mm:ss"),
                            };
                            // Position fields are stored big-endian and are swapped to host order
                            // before CommonHelper turns them into display strings.
                            int startLat = IPAddress.NetworkToHostOrder(driverID.StartLatitude);
                            int startLng = IPAddress.NetworkToHostOrder(driverID.StartLongitude);
                            short startAlt = IPAddress.NetworkToHostOrder(driverID.StartAltitude);

                            int endLat = IPAddress.NetworkToHostOrder(driverID.EndLatitude);
                            int endLng = IPAddress.NetworkToHostOrder(driverID.EndLongitude);
                            short endAlt = IPAddress.NetworkToHostOrder(driverID.EndAltitude);
                            model.StartLat = CommonHelper.GetDrivingRecorderPosLatOrLng(startLat);
                            model.StartLng = CommonHelper.GetDrivingRecorderPosLatOrLng(startLng);
                            model.StartAltitude = CommonHelper.GetDrivingRecorderAltitude(startAlt);

                            model.EndLat = CommonHelper.GetDrivingRecorderPosLatOrLng(endLat);
                            model.EndLng = CommonHelper.GetDrivingRecorderPosLatOrLng(endLng);
                            model.EndAltitude = CommonHelper.GetDrivingRecorderAltitude(endAlt);
                            // The collection is bound to the view, and the reader may run on a
                            // worker task, so each row is added through the UI dispatcher.
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                QueryResultDataSource23.Add(model);
                            });
                        }
                        else
                        {
                            // Any other block is skipped by reading and discarding its body, which
                            // keeps the next read on a header.
                            currBlockLen = currBlockLen * 16 - 6;
                            //空字节
                            br.ReadBytes(currBlockLen);
                        }
                        // Pauses 1 ms after every block.
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // On any error the read stops, and rows already posted stay in the collection; the
                // finally block still frees both buffers.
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
                // Both shared buffers are freed here on the normal path and after an exception
                // alike.
                Marshal.FreeHGlobal(drbsSegPtr);
                Marshal.FreeHGlobal(recordPtr);
            }

            // Reached only when the whole file was read without an exception.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsLoadingFile = false;
            });

            CommonHelper.Info("end read vdr file : " + filePath);
        }

        /// <summary>
        /// Copies at most bufferSize bytes, e.g. a 58-byte block into a 50-byte buffer copies 50
        /// bytes, so the copy never goes past the buffer.
        /// </summary>
        private static void CopyBlock(byte[] block, IntPtr buffer, int bufferSize)
        {
            Marshal.Copy(block, 0, buffer, Math.Min(block.Length, bufferSize));
        }






        /// <summary>
        /// p is a fraction; at 1 or more the progress area is hidden and "Downloaded" shown,
        /// otherwise the text carries one decimal, e.g. 0.256 shows about "(25.6%)".
        /// </summary>
        private void ReportDownloadProgress(double p)
        {
            if (p >= 1)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ShowProgress = false;
                });
                UpdateProgress(p, $"{ResourceHelper.FindKey("Downloaded")}");
            }
            else
                UpdateProgress(p, $"{ResourceHelper.FindKey("Downloading")}({p:p1})");
        }

        /// <summary>
        /// Message and value are set together in one UI dispatch, so callers on any thread can use
        /// this.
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
        /// A null reply changes nothing, but any other reply clears the current rows before either
        /// path runs.
        /// </summary>
        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            QueryResultDataSource23.Clear();

            //新标准查询指令采用数据类型 35 （机动车驾驶人身份记录数据） 
            string orginalCmd = jsonData.GetToken<string>("$.orginalCmd");
            // The command name picks the path: only "getVehicleDrivingRecorderFile" is treated as
            // the new standard, which delivers a file instead of inline rows.
            _isNewStandard2021 = orginalCmd == "getVehicleDrivingRecorderFile";
            if (_isNewStandard2021)
            {

                // The guid is kept so later upload events can be matched to this request.
                _fileId = jsonData.GetToken<string>("$.data.guid");
                JArray files = jsonData.GetToken<JArray>("$.data.item");

                if (files == null)
                {
                    return;
                }
                // When several items have file type 35, the last one's length wins; when none
                // matches, `_fileLen` keeps its earlier value.
                files.ToList()?.ForEach(file =>
                {
                    int fileType = file.GetToken<int>("$.fileType");
                    if (fileType == _fileType)
                    {
                        _fileLen = file.GetToken<long>("$.fileLen");
                    }
                });
            }
            else
            {
                LoadOldVersionData(jsonData);
            }
        }

        private void LoadOldVersionData(JObject jsonData)
        {
            // Replies for another data type are ignored and leave the collection empty, since
            // LoadData has already cleared it.
            int dataType = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != dataType)
            {
                return;
            }

            // Start-block data is loaded by the base class before the rows, for
            // GetStartBlockDataTable to use in Export.
            LoadStartBlock(jsonData);

            //加载row数据
            JArray dataBlocks = jsonData.GetToken<JArray>("$.data.dataBlocks");
            if (dataBlocks == null)
            {
                return;
            }

            foreach (var dataBlock in dataBlocks)
            {
                DrivingDataModel23 model = new DrivingDataModel23
                {
                    DriverLicenseNum = dataBlock.GetToken<string>("$.driverLicenceNumber"),
                    Smft = dataBlock.GetToken<string>("$.smft"),
                    StartTime = dataBlock.GetToken<string>("$.continuedPosInfoStart.datetime"),
                    StartLat = $"{dataBlock.GetToken<int>("$.continuedPosInfoStart.loc.lat") / 1000000.0:f6}",
                    StartLng = $"{dataBlock.GetToken<int>("$.continuedPosInfoStart.loc.lng") / 1000000.0:f6}",
                    StartAltitude = dataBlock.GetToken<string>("$.continuedPosInfoStart.altitude"),
                    EndTime = dataBlock.GetToken<string>("$.continuedPosInfoEnd.datetime"),
                    EndLat = $"{dataBlock.GetToken<int>("$.continuedPosInfoEnd.loc.lat") / 1000000.0:f6}",
                    EndLng = $"{dataBlock.GetToken<int>("$.continuedPosInfoEnd.loc.lng") / 1000000.0:f6}",
                    EndAltitude = dataBlock.GetToken<string>("$.continuedPosInfoEnd.altitude")
                };
                QueryResultDataSource23.Add(model);
            }
        }

        public override void ImportVdrFile(string filePath)
        {
            // Reset clears earlier rows and upload tracking, so upload events for an earlier file
            // no longer match.
            Reset();
            // Parsing runs on a worker task; ReadVdrFile posts its rows and flags to the UI
            // thread.
            Task.Factory.StartNew(() =>
            {
                ReadVdrFile(filePath);
            });
        }

        /// <summary>
        /// With at least one row, builds the base class's start-block table plus a ten-column data
        /// table and publishes both on ExportDatasEvent; otherwise only a tip is shown.
        /// </summary>
        public override void Export()
        {
            if (QueryResultDataSource23.Any())
            {
                //启动块
                DataTable dtStartBlock = GetStartBlockDataTable();

                //数据块
                DataTable dtDataBlock = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType24"));
                dtDataBlock.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("IndexColHeader")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicenseNum")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartTime")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartLongitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartLatitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartAltitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndTime")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndLongitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndLatitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndAltitude"))
                });
                foreach (DrivingDataModel23 item in QueryResultDataSource23)
                {
                    DataRow row = dtDataBlock.NewRow();
                    // Cell order matches the column order above, longitude before latitude for
                    // both start and end.
                    row[0] = item.Id;
                    row[1] = item.DriverLicenseNum;
                    row[2] = item.StartTime;
                    row[3] = item.StartLng;
                    row[4] = item.StartLat;
                    row[5] = item.StartAltitude;
                    row[6] = item.EndTime;
                    row[7] = item.EndLng;
                    row[8] = item.EndLat;
                    row[9] = item.EndAltitude;
                    dtDataBlock.Rows.Add(row);
                }

                ExportDatasModel data = new ExportDatasModel
                {
                    FileName = $"{ResourceHelper.FindKey("JtDrivingDataCollect_DataType23")}_{DateTime.Now:yyyyMMddHHmmss}",
                    Datas = new List<DataTable>()
                    {
                        dtStartBlock,
                        dtDataBlock
                    }
                };
                _eventAggregator.GetEvent<ExportDatasEvent>().Publish(data);
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
            }
        }

        /// <summary>
        /// Clears rows, message, progress and the tracked file, but leaves ShowProgress unchanged.
        /// </summary>
        public override void Reset()
        {
            QueryResultDataSource23.Clear();
            ReportMessage = string.Empty;
            ReportProgress = 0;
            _fileId = string.Empty;
            _fileLen = 0;
        }

        /// <summary>
        /// Counterpart of the subscription made in the constructor; after this call upload events
        /// no longer reach the handler.
        /// </summary>
        public override void Unload()
        {
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>()
                .Unsubscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }

        #endregion

    }
}
