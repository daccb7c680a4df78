/*
 * Shows one kind of driving-recorder data (type 34) as a table and as eleven time-based chart
 * curves: speed and switch signals 7 to 16. Data reaches it three ways. Old-format JSON is
 * unpacked straight into the table. A new-format reply only records a file id and length;
 * upload-status events for that id then drive a progress display, a download into the temp folder,
 * and a parse of the binary file. A local file can also be imported and parsed directly. Parsed
 * records go both to the table and to `_dataCache`, which the chart reloads from when its visible
 * range changes. Export turns the table rows into data tables and publishes them for another
 * component to save.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data.DrivingRecorder;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Configurations;
using System.Collections.ObjectModel;
using Prism.Commands;
using LiveCharts.Events;
using NewClientWpf.Util;
using System.Reflection;
using NewClientWpf.Controls;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    /// <summary>
    /// Members used here but not declared here, such as `DataType`, `IsLoadingFile`,
    /// `_eventAggregator`, `ShowTip`, `LoadStartBlock` and `GetStartBlockDataTable`, come from the
    /// base class, since this class is not partial.
    /// </summary>
    public class ExerciseDataViewModel22 : HeiBiaoExerciseDataBase
    {
        /// <summary>
        /// Set by LoadData when the reply's `orginalCmd` is "getVehicleDrivingRecorderFile"; it
        /// picks the file-based path over the old JSON path.
        /// </summary>
        private bool _isNewStandard2021;
        /// <summary>
        /// Id of the file whose upload events this instance follows; events for any other id are
        /// dropped. Reset and ImportVdrFile set it to empty.
        /// </summary>
        private string _fileId;
        /// <summary>
        /// Expected file length taken from the matching reply item; zero means unknown, and upload
        /// progress is then not reported.
        /// </summary>
        private long _fileLen;

        /// <summary>
        /// Only reply items whose `fileType` equals this value supply `_fileLen`; it matches the
        /// `DataType` set in the constructor.
        /// </summary>
        private int _fileType = 34;
        /// <summary>
        /// Every record parsed from binary files since the last LoadData or Reset. OnRangeChanged
        /// refilters this list whenever the chart range moves, so the curves can show any slice of
        /// it.
        /// </summary>
        private readonly List<DrivingDataModel22> _dataCache = new List<DrivingDataModel22>();

        /// <summary>
        /// The chart values and the table collection are created before Subscribe, so an event that
        /// arrives at once finds no null collections.
        /// </summary>
        public ExerciseDataViewModel22()
        {
            DataType = 34;
            QueryResultDataSource22 = new ObservableCollection<DrivingDataModel22>();
            InitCommand();
            InitCurves();
            Subscribe();
        }

        /// <summary>
        /// Rows shown in the grid and the source for Export; both the JSON path and the binary path
        /// add to it.
        /// </summary>
        public ObservableCollection<DrivingDataModel22> QueryResultDataSource22 { get; set; }

        /// <summary>
        /// Takes the chart's range-changed event arguments and passes them to OnRangeChanged.
        /// </summary>
        public ICommand RangeChangedCommand { get; private set; }

        /// <summary>
        /// Turns an X value, which is a tick count, back into a time label such as "05:07 300".
        /// </summary>
        public Func<double, string> Formatter { get; set; }

        public Func<double, string> YFormatter { get; set; }

        /// <summary>
        /// Holds eleven line series, one for each ChartValues collection below, all sharing the
        /// tick/value mapper built in InitCurves.
        /// </summary>
        public SeriesCollection Series { get; set; }

        /// <summary>
        /// Speed points for the chart. It and the ten signal collections below are always filled
        /// from the same records, so their points line up in time.
        /// </summary>
        public ChartValues<DateModel> SpeedValues { get; set; }

        public ChartValues<DateModel> Signal7Values { get; set; }

        public ChartValues<DateModel> Signal8Values { get; set; }

        public ChartValues<DateModel> Signal9Values { get; set; }

        public ChartValues<DateModel> Signal10Values { get; set; }

        public ChartValues<DateModel> Signal11Values { get; set; }

        public ChartValues<DateModel> Signal12Values { get; set; }

        public ChartValues<DateModel> Signal13Values { get; set; }

        public ChartValues<DateModel> Signal14Values { get; set; }

        public ChartValues<DateModel> Signal15Values { get; set; }

        public ChartValues<DateModel> Signal16Values { get; set; }


        private double _axisMin;

        /// <summary>
        /// Left edge of the chart's X axis in ticks; OnRangeChanged reads it, together with
        /// AxisMax, as the visible time window.
        /// </summary>
        public double AxisMin
        {
            get { return _axisMin; }
            set { SetProperty(ref _axisMin, value); }
        }

        private double _axisMax;

        public double AxisMax
        {
            get { return _axisMax; }
            set { SetProperty(ref _axisMax, value); }
        }

        private double _axisStep;

        /// <summary>
        /// Distance between X-axis labels in ticks; 100 ms is 1,000,000 ticks.
        /// </summary>
        public double AxisStep
        {
            get { return _axisStep; }
            set { SetProperty(ref _axisStep, value); }
        }

        private double _axisUnit;

        /// <summary>
        /// Smallest X-axis unit in ticks, set to 100 ms, the spacing of the samples in the file.
        /// </summary>
        public double AxisUnit
        {
            get { return _axisUnit; }
            set { SetProperty(ref _axisUnit, value); }
        }


        private string _curveTitle;

        /// <summary>
        /// Chart heading with plate number, plate type and driver licence, rewritten for each
        /// parsed record block, so the last block read wins.
        /// </summary>
        public string CurveTitle
        {
            get { return _curveTitle; }
            set { SetProperty(ref _curveTitle, value); }
        }

        private string _xAxisTitle;

        /// <summary>
        /// Axis caption naming the time span the chart currently shows.
        /// </summary>
        public string XAxisTitle
        {
            get { return _xAxisTitle; }
            set { SetProperty(ref _xAxisTitle, value); }
        }

        private double _xPointer;

        public double XPointer
        {
            get { return _xPointer; }
            set { SetProperty(ref _xPointer, value); }
        }

        private double _yPointer;

        public double YPointer
        {
            get { return _yPointer; }
            set { SetProperty(ref _yPointer, value); }
        }

        private double _reportProgress;

        /// <summary>
        /// Fraction from 0 to 1 for the progress bar; text built from it uses percent formatting.
        /// </summary>
        public double ReportProgress
        {
            get { return _reportProgress; }
            set { SetProperty(ref _reportProgress, value); }
        }

        private string _reportMessage;

        public string ReportMessage
        {
            get { return _reportMessage; }
            set { SetProperty(ref _reportMessage, value); }
        }

        private bool _showProgress;

        /// <summary>
        /// Turned on when an upload starts and off when the download reaches 100 %.
        /// </summary>
        public bool ShowProgress
        {
            get { return _showProgress; }
            set { SetProperty(ref _showProgress, value); }
        }

        /// <summary>
        /// Filled from the start block of a binary file and used in CurveTitle; it keeps its old
        /// value if a file has no start block.
        /// </summary>
        public string PlateNo { get; set; }

        public string PlateNoType { get; set; }

        /// <summary>
        /// Builds the empty chart: the eleven value collections, the tick-based X mapping, an
        /// initial one-second window centred on now, and the label formatters.
        /// </summary>
        private void InitCurves()
        {
            SpeedValues = new ChartValues<DateModel>();
            Signal7Values = new ChartValues<DateModel>();
            Signal8Values = new ChartValues<DateModel>();
            Signal9Values = new ChartValues<DateModel>();
            Signal10Values = new ChartValues<DateModel>();
            Signal11Values = new ChartValues<DateModel>();
            Signal12Values = new ChartValues<DateModel>();
            Signal13Values = new ChartValues<DateModel>();
            Signal14Values = new ChartValues<DateModel>();
            Signal15Values = new ChartValues<DateModel>();
            Signal16Values = new ChartValues<DateModel>();

            //Map DateModel as X: record time ticks, Y: data value
            var config = Mappers.Xy<DateModel>()
                .X(dayModel => (double)dayModel.RecordTime.Ticks)
                .Y(dayModel => dayModel.DataValue);

            //Initial X axis range around the current time
            var now = DateTime.Now;

            // One millisecond is 10,000 ticks, so the window runs from 5,000,000 ticks before now
            // to 5,000,000 after, one second wide, with a label every 1,000,000 ticks (100 ms).
            AxisMin = now.Ticks - TimeSpan.FromMilliseconds(1).Ticks * 500;
            AxisMax = now.Ticks + TimeSpan.FromMilliseconds(1).Ticks * 500;
            AxisStep = TimeSpan.FromMilliseconds(1).Ticks * 100;
            AxisUnit = TimeSpan.TicksPerMillisecond * 100;

            //X axis labels as mm:ss fff
            Formatter = value => new DateTime((long)value).ToString("mm:ss fff");
            // CommonHelper.GetSpeedWithUnit formats Y values; a null result is shown as an empty
            // label.
            YFormatter = x => CommonHelper.GetSpeedWithUnit(x) ?? "";

            // The pointer starts at the earliest possible time, outside any real data window.
            XPointer = DateTime.MinValue.Ticks;
            YPointer = 0;


            // Passing the mapper config to the SeriesCollection lets every LineSeries plot
            // DateModel values directly. PointGeometry null draws no markers, and LineSmoothness 0
            // draws straight segments.
            Series = new SeriesCollection(config)
            {
                new LineSeries
                {
                    Values = SpeedValues,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("CarSpeed"),
                    LineSmoothness = 0,
                    Foreground = Brushes.Black,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal7Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType7"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal8Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType8"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal9Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType9"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal10Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType10"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal11Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType11"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal12Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType12"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal13Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType13"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal14Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType14"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal15Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType15"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
                new LineSeries
                {
                    Values = Signal16Values,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType16"),
                    LineSmoothness = 0,
                    PointGeometry = null
                },
            };

            // Caption for the initial window, the same ±500 ms span as AxisMin and AxisMax.
            XAxisTitle = string.Format("{0}({1:HH:mm:ss fff}~{2:HH:mm:ss fff})", ResourceHelper.FindKey("Time"), now.AddMilliseconds(-500), now.AddMilliseconds(500));
        }

        /// <summary>
        /// Empties all eleven curves on the UI thread. Because the work is handed to
        /// DispatcherHelper, it may run after the caller has moved on.
        /// </summary>
        private void ClearCurves()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                SpeedValues.Clear();
                Signal7Values.Clear();
                Signal8Values.Clear();
                Signal9Values.Clear();
                Signal10Values.Clear();
                Signal11Values.Clear();
                Signal12Values.Clear();
                Signal13Values.Clear();
                Signal14Values.Clear();
                Signal15Values.Clear();
                Signal16Values.Clear();
            });
        }

        private void InitCommand()
        {
            RangeChangedCommand = new DelegateCommand<RangeChangedEventArgs>(OnRangeChanged);
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Subscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
            _eventAggregator.GetEvent<AccidentScrollItemChangedEvent>().Subscribe(OnScrollItemChanged);
        }

        /// <summary>
        /// Rebuilds every curve from `_dataCache` for the window in AxisMin..AxisMax rather than
        /// reading the event arguments. Each collection is cleared and refilled, so points outside
        /// the window drop off the chart.
        /// </summary>
        private void OnRangeChanged(RangeChangedEventArgs e)
        {
            DateTime startTime = new DateTime((long)AxisMin);
            DateTime endTime = new DateTime((long)AxisMax);
            // In a DateTime format "f" is tenths of a second and "0" is copied as-is, so
            // 12:00:00.370 is shown as "12:00:00 300".
            XAxisTitle = string.Format("{0}({1:HH:mm:ss f00}~{2:HH:mm:ss f00})", ResourceHelper.FindKey("Time"), startTime, endTime);

            // Both ends are inclusive. With the window set after a load (first record −100 ms to
            // +800 ms), samples at +0, +100 … +800 ms fall inside: nine points for each curve.
            var datas = _dataCache.Where(r => r.SpeedData.RecordTime >= startTime && r.SpeedData.RecordTime <= endTime).ToList();

            SpeedValues.Clear();
            SpeedValues.AddRange(datas.Select(r => r.SpeedData));
            Signal7Values.Clear();
            Signal7Values.AddRange(datas.Select(r => r.Signal7Data));
            Signal8Values.Clear();
            Signal8Values.AddRange(datas.Select(r => r.Signal8Data));
            Signal9Values.Clear();
            Signal9Values.AddRange(datas.Select(r => r.Signal9Data));
            Signal10Values.Clear();
            Signal10Values.AddRange(datas.Select(r => r.Signal10Data));
            Signal11Values.Clear();
            Signal11Values.AddRange(datas.Select(r => r.Signal11Data));
            Signal12Values.Clear();
            Signal12Values.AddRange(datas.Select(r => r.Signal12Data));
            Signal13Values.Clear();
            Signal13Values.AddRange(datas.Select(r => r.Signal13Data));
            Signal14Values.Clear();
            Signal14Values.AddRange(datas.Select(r => r.Signal14Data));
            Signal15Values.Clear();
            Signal15Values.AddRange(datas.Select(r => r.Signal15Data));
            Signal16Values.Clear();
            Signal16Values.AddRange(datas.Select(r => r.Signal16Data));
        }

        /// <summary>
        /// Appends to the curves only the items newer than the latest speed point already plotted,
        /// so repeated events with overlapping lists add no duplicates.
        /// </summary>
        private void OnScrollItemChanged(List<DrivingDataModel22> items)
        {
            if (items == null)
            {
                return;
            }

            // With nothing plotted yet, the threshold is the first item's time, and the strict
            // comparison below also leaves out items at or before that time.
            var maxTime = items.First().SpeedData.RecordTime;

            if (SpeedValues.Any())
            {
                maxTime = SpeedValues.Max(r => r.RecordTime);
            }

            var datas = items.Where(r => r.SpeedData.RecordTime > maxTime).ToList();

            SpeedValues.AddRange(datas.Select(r => r.SpeedData));
            Signal7Values.AddRange(datas.Select(r => r.Signal7Data));
            Signal8Values.AddRange(datas.Select(r => r.Signal8Data));
            Signal9Values.AddRange(datas.Select(r => r.Signal9Data));
            Signal10Values.AddRange(datas.Select(r => r.Signal10Data));
            Signal11Values.AddRange(datas.Select(r => r.Signal11Data));
            Signal12Values.AddRange(datas.Select(r => r.Signal12Data));
            Signal13Values.AddRange(datas.Select(r => r.Signal13Data));
            Signal14Values.AddRange(datas.Select(r => r.Signal14Data));
            Signal15Values.AddRange(datas.Select(r => r.Signal15Data));
            Signal16Values.AddRange(datas.Select(r => r.Signal16Data));
        }

        /// <summary>
        /// Moves through the upload states for the file named in LoadData: start shows the bar,
        /// uploading reports size against `_fileLen`, failure keeps the last percentage in the
        /// text, and completion starts the download.
        /// </summary>
        private void OnRecievedReportDrivingRecorderFileUploadMessage(DrivingRecorderFileUploadMessage message)
        {
            if (_fileId != message.FileId)
            {
                return;
            }

            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Failed)
            {
                // The text reuses the last ReportProgress value, read when the message arrives,
                // while the bar itself drops to 0.
                UpdateProgress(0, $"{ResourceHelper.FindKey("UploadingFailed")}({ReportProgress:p0})");
                return;
            }

            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Uploading)
            {
                // Without a known length the ratio below would be infinite or NaN, so uploading
                // messages are skipped.
                if (_fileLen == 0)
                {
                    return;
                }

                // For example, 512 of 2,048 bytes gives 0.25, shown as 25 %.
                var progress = message.FileSize * 1.0f / _fileLen;
                UpdateProgress(progress, $"{ResourceHelper.FindKey("Uploading")}({progress:p0})");
                // Both updates are queued for the UI thread in order, so at full size the
                // "Uploaded" text at 1 replaces the percentage text.
                if (_fileLen == message.FileSize)
                {
                    UpdateProgress(1, ResourceHelper.FindKey("Uploaded") ?? "");
                }
                return;
            }

            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.StartUpload)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ShowProgress = true;
                });
                UpdateProgress(0, ResourceHelper.FindKey("UploadingStarted") ?? "");
                return;
            }

            if (message.UploadStatus == DrivingRecorderFileUploadMsgType.Completed)
            {
                // The bar restarts from 0 for the download phase before the URL is checked.
                UpdateProgress(0, ResourceHelper.FindKey("Downloading") ?? "");
                if (string.IsNullOrEmpty(message.FileUrl))
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ReportMessage = ResourceHelper.FindKey("DownloadUrlEmpty") ?? "";
                    });
                    return;
                }
                // The download runs on a worker thread. ReadVdrFile is passed as the callback that
                // takes the saved path, and the last lambda shows the download-failed text.
                Task.Factory.StartNew(() =>
                {
                    // The file is saved in the temp folder under the last segment of the URL.
                    var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(message.FileUrl));
                    FileDownloadHelper.DownloadFile(message.FileUrl, path, message.FileSize, ReportDownloadProgress, ReadVdrFile, () =>
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ReportMessage = ResourceHelper.FindKey("DownloadFailed");
                        });

                    });
                });
                return;
            }
        }

        /// <summary>
        /// Parses a binary recorder file, often on a worker thread, and touches bound properties
        /// only through DispatcherHelper. The file is a chain of blocks, each starting with a
        /// definition segment. Its size field gives the payload length, and its format fields pick
        /// a start block (plate data), a type-34 data block (200 samples each), or a block to skip.
        /// Records are published only if the whole file reads without an exception.
        /// </summary>
        private void ReadVdrFile(string filePath)
        {
            CommonHelper.Info("read vdr file : " + filePath);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsLoadingFile = true;
                var now = DateTime.Now;
                // Before anything is parsed, the chart falls back to a one-second window centred
                // on now, like the one built in InitCurves.
                AxisMin = now.Ticks - TimeSpan.FromMilliseconds(500).Ticks;
                AxisMax = now.Ticks + TimeSpan.FromMilliseconds(500).Ticks;
                AxisStep = TimeSpan.FromMilliseconds(1).Ticks * 100;
                AxisUnit = TimeSpan.TicksPerMillisecond * 100;
                XAxisTitle = string.Format("{0}({1:HH:mm:ss fff}~{2:HH:mm:ss fff})", ResourceHelper.FindKey("Time"), now.AddMilliseconds(-500), now.AddMilliseconds(500));
            });
            ClearCurves();
            // Sizes of the unmanaged layouts; each block's bytes are copied into a buffer of this
            // size and marshalled into the struct.
            var startLen = Marshal.SizeOf(typeof(StartingRecordBlock_S));
            var accidentLen = Marshal.SizeOf(typeof(AccidentRecord_S));
            // These unmanaged buffers are freed once the read loop ends, including when reading
            // throws.
            var pAccident = Marshal.AllocHGlobal(accidentLen);
            var defineLen = Marshal.SizeOf(typeof(RecordBlockDefineSeg_S));
            var pDefine = Marshal.AllocHGlobal(defineLen);
            int recordNum = 0;
            var records = new List<DrivingDataModel22>();
            try
            {
            using (FileStream input = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (BinaryReader reader = new BinaryReader(input, Encoding.ASCII))
                {
                    // Reads block after block until the stream ends exactly. A short final
                    // definition segment makes Marshal.Copy throw, which the catch below logs.
                    while (reader.BaseStream.Position != reader.BaseStream.Length)
                    {
                        Marshal.Copy(reader.ReadBytes(defineLen), 0, pDefine, defineLen);
                        var recordDefine = (RecordBlockDefineSeg_S)Marshal.PtrToStructure(pDefine, typeof(RecordBlockDefineSeg_S));
                        // Block size in the definition segment is stored big-endian; the cast to
                        // ushort keeps sizes above 32767 from turning negative.
                        int size = (ushort)IPAddress.NetworkToHostOrder(recordDefine.BlockSize);
                        int sfmt = Convert.ToInt32(recordDefine.SFmt);
                        // SFmt 251 marks the start block; it supplies only the plate fields and
                        // produces no rows.
                        if (sfmt == 251)//起始数据块
                        {
                            var pStarting = Marshal.AllocHGlobal(startLen);
                            size = (size * 16) - 2 - 4;
                            CopyBlock(reader.ReadBytes(size), pStarting, startLen);
                            var recordStarting = (StartingRecordBlock_S)Marshal.PtrToStructure(pStarting, typeof(StartingRecordBlock_S));
                            PlateNo = recordStarting.PlateNo.BytesToString(Encoding.Default);
                            PlateNoType = recordStarting.VehicleType.BytesToString(Encoding.Default);
                            // This buffer is allocated for each start block and freed here, apart
                            // from the two shared buffers that the finally block frees.
                            Marshal.FreeHGlobal(pStarting);
                            continue;
                        }

                        // Only blocks with MFmt 34 and SFmt 1 become chart and table data.
                        if (recordDefine.MFmt == 34 && recordDefine.SFmt == 1
                            && recordDefine.SFmt != 252 && recordDefine.SFmt != 254)
                        {
                            size = (size * 16) - 2 - 4;
                            // CopyBlock fits the payload to the struct size, so a payload shorter
                            // than the struct is zero-padded instead of read past its end.
                            CopyBlock(reader.ReadBytes(size), pAccident, accidentLen);
                            var record = (AccidentRecord_S)Marshal.PtrToStructure(pAccident, typeof(AccidentRecord_S));
                            recordNum++;
                            // The block's base time comes from the BCD-encoded GPS time; every
                            // sample time is an offset from it.
                            var datetime = record.GpsTime.BcdToDateTime();
                            var driverLicenseNum = record.DriverLicense.BytesToString(Encoding.Default);
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                CurveTitle = ResourceHelper.FindKey("PlateIdNo") + ": " + PlateNo
                                + " " + ResourceHelper.FindKey("PlateIdNoType") + ": " + PlateNoType
                                + " " + ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicense") + ": " + driverLicenseNum;
                            });
                            var smft = recordDefine.SFmt.ToString();
                            // Position fields are stored big-endian and are converted to host
                            // order before the CommonHelper formatting.
                            var latitude = CommonHelper.GetDrivingRecorderPosLatOrLng(IPAddress.NetworkToHostOrder(record.LastValidLatitude));
                            var longitude = CommonHelper.GetDrivingRecorderPosLatOrLng(IPAddress.NetworkToHostOrder(record.LastValidLongitude));
                            var altitude = CommonHelper.GetDrivingRecorderAltitude(IPAddress.NetworkToHostOrder(record.LastValidAltitude));

                            // Each data block holds 200 samples 100 ms apart: sample 0 is at the
                            // base time and sample 199 at +19.9 s, so one block spans 20 seconds.
                            for (int i = 0; i < 200; i++)
                            {
                                var itemTime = datetime.AddMilliseconds(i * 100);
                                DrivingDataModel22 dataItem = new DrivingDataModel22()
                                {
                                    Id = recordNum,
                                    DTime = string.Format("{0:yyyy-MM-dd HH:mm:ss fff}",
                                        itemTime),
                                    Speed = record.Speed[i].ToString(),
                                    DriverLicenseNum = driverLicenseNum,
                                    Latitude = latitude,
                                    Longitude = longitude,
                                    Altitude = altitude,
                                    Smft = smft
                                };
                                dataItem.SpeedData = new DateModel { RecordTime = itemTime, DataValue = record.Speed[i] };

                                // Each sample's switch word is big-endian; after conversion, bits
                                // 6 to 15 give signals 7 to 16.
                                var status = IPAddress.NetworkToHostOrder(record.SwitchStatus[i]);

                                // For each signal the bit gives the table text (Item2 of
                                // GetSignalDesc) and a chart point. The chart point gets its own
                                // constant, rising by 10 from 310 for bit 6 to 400 for bit 15.
                                dataItem.Signal7 = CommonHelper.GetSignalDesc(BitHelper.BitGet(6, status), 7).Item2;
                                dataItem.Signal7Data = CommonHelper.GetSignalDataModel(6, status, 310, itemTime);
                                dataItem.Signal8 = CommonHelper.GetSignalDesc(BitHelper.BitGet(7, status), 8).Item2;
                                dataItem.Signal8Data = CommonHelper.GetSignalDataModel(7, status, 320, itemTime);
                                dataItem.Signal9 = CommonHelper.GetSignalDesc(BitHelper.BitGet(8, status), 9).Item2;
                                dataItem.Signal9Data = CommonHelper.GetSignalDataModel(8, status, 330, itemTime);
                                dataItem.Signal10 = CommonHelper.GetSignalDesc(BitHelper.BitGet(9, status), 10).Item2;
                                dataItem.Signal10Data = CommonHelper.GetSignalDataModel(9, status, 340, itemTime);
                                dataItem.Signal11 = CommonHelper.GetSignalDesc(BitHelper.BitGet(10, status), 11).Item2;
                                dataItem.Signal11Data = CommonHelper.GetSignalDataModel(10, status, 350, itemTime);
                                dataItem.Signal12 = CommonHelper.GetSignalDesc(BitHelper.BitGet(11, status), 12).Item2;
                                dataItem.Signal12Data = CommonHelper.GetSignalDataModel(11, status, 360, itemTime);
                                dataItem.Signal13 = CommonHelper.GetSignalDesc(BitHelper.BitGet(12, status), 13).Item2;
                                dataItem.Signal13Data = CommonHelper.GetSignalDataModel(12, status, 370, itemTime);
                                dataItem.Signal14 = CommonHelper.GetSignalDesc(BitHelper.BitGet(13, status), 14).Item2;
                                dataItem.Signal14Data = CommonHelper.GetSignalDataModel(13, status, 380, itemTime);
                                dataItem.Signal15 = CommonHelper.GetSignalDesc(BitHelper.BitGet(14, status), 15).Item2;
                                dataItem.Signal15Data = CommonHelper.GetSignalDataModel(14, status, 390, itemTime);
                                dataItem.Signal16 = CommonHelper.GetSignalDesc(BitHelper.BitGet(15, status), 16).Item2;
                                dataItem.Signal16Data = CommonHelper.GetSignalDataModel(15, status, 400, itemTime);

                                records.Add(dataItem);
                            }
                            continue;
                        }

                        // Any other block is read past using the same size rule, so the next loop
                        // pass starts at the next definition segment.
                        size = (size * 16) - 2 - 4;
                        reader.ReadBytes(size);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // On any failure, records read before the error are discarded, because the method
                // returns before adding them; only the loading flag is reset.
                CommonHelper.Info("read vdr file failed : " + filePath + " " + ex);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoadingFile = false;
                });
                return;
            }
            finally
            {
                // Runs on success and after the early return in the catch, so both shared buffers
                // are freed exactly once.
                Marshal.FreeHGlobal(pDefine);
                Marshal.FreeHGlobal(pAccident);
            }

            // The cache gets the new records at once; the table and the window change follow on
            // the UI thread.
            _dataCache.AddRange(records);

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                QueryResultDataSource22.AddRange(records);

                // Starts the view 100 ms before the first sample and ends it 800 ms after;
                // OnRangeChanged then fills the curves for that window.
                if (records.Any())
                {
                    var now = records.First().SpeedData.RecordTime;
                    AxisMin = now.AddMilliseconds(-100).Ticks;
                    AxisMax = now.AddMilliseconds(800).Ticks;
                    XAxisTitle = string.Format("{0}({1:HH:mm:ss fff}~{2:HH:mm:ss fff})", ResourceHelper.FindKey("Time"), now.AddMilliseconds(-100), now.AddMilliseconds(800));
                }
                IsLoadingFile = false;
            });

            CommonHelper.Info("end read vdr file : " + filePath);
        }

        /// <summary>
        /// Copies the payload into a zeroed array of exactly `bufferLen` bytes, so unmanaged memory
        /// is always fully written. For example, 250 bytes into a 256-byte struct leaves the last 6
        /// bytes zero; 300 bytes into it keeps only the first 256.
        /// </summary>
        private static void CopyBlock(byte[] data, IntPtr buffer, int bufferLen)
        {
            var block = new byte[bufferLen];
            Array.Copy(data, block, Math.Min(data.Length, bufferLen));
            Marshal.Copy(block, 0, buffer, bufferLen);
        }

        /// <summary>
        /// Takes a download fraction. At 1 or more it hides the bar and shows the done text;
        /// otherwise it shows one decimal, so 0.4567 becomes 45.7 %.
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
        /// The text and value are set together on the UI thread, so callers on any thread can
        /// report progress.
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
        /// A null reply leaves the current data in place. Any other reply first clears the table
        /// and cache, then chooses the file-based path or the old JSON path by its command name.
        /// </summary>
        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }
            QueryResultDataSource22.Clear();
            _dataCache.Clear();
            var cmd = jsonData.GetToken<string>("$.orginalCmd");
            _isNewStandard2021 = cmd == "getVehicleDrivingRecorderFile";
            if (_isNewStandard2021)
            {
                _fileId = jsonData.GetToken<string>("$.data.guid");
                var arr = jsonData.GetToken<JArray>("$.data.item");
                if (arr == null)
                {
                    return;
                }
                // Items of other file types are ignored; if several items match, the last one's
                // length is kept.
                arr.ToList()?.ForEach(file =>
                {
                    if (file.GetToken<int>("$.fileType") != _fileType)
                    {
                        return;
                    }

                    _fileLen = file.GetToken<long>("$.fileLen");
                });
                return;
            }

            LoadOldVersionData(jsonData);
        }

        /// <summary>
        /// Fills the table from JSON data blocks only when the reply's data type equals DataType.
        /// These rows go to the table only, not to the chart or `_dataCache`.
        /// </summary>
        private void LoadOldVersionData(JObject jsonData)
        {
            var type = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != type)
            {
                return;
            }
            LoadStartBlock(jsonData);
            var items = jsonData.GetToken<JArray>("$.data.dataBlocks");
            if (items == null)
            {
                return;
            }
            foreach (var item in items)
            {
                var datetime = item.GetToken<DateTime>("$.datetime");
                DrivingDataModel22 dataModel = new DrivingDataModel22()
                {
                    DTime = datetime.ToString("yyyy-MM-dd HH:mm:ss"),
                    DriverLicenseNum = item.GetToken<string>("$.driverLicenceNumber"),
                    Smft = item.GetToken<string>("$.smft"),
                    Latitude = $"{(item.GetToken<int>("$.loc.lat") / 1000000.0):f6}",
                    Longitude = $"{(item.GetToken<int>("$.loc.lng") / 1000000.0):f6}",
                    Altitude = item.GetToken<string>("$.altitude")
                };

                var items2 = item.GetToken<JArray>("$.ssDetail");
                if (items2 != null)
                {
                    // Detail times start one step after the block time (i = 1 gives +100 ms),
                    // while the binary path starts its samples at +0.
                    int i = 1;
                    foreach (var item2 in items2)
                    {
                        var itemTime = datetime.AddMilliseconds(i * 100);
                        i++;
                        DrivingDataModel22Detail dataItem = new DrivingDataModel22Detail();
                        dataItem.DTime = string.Format("{0:yyyy-MM-dd HH:mm:ss fff}",
                            itemTime);
                        dataItem.Speed = item2.GetToken<string>("$.speed");
                        dataItem.Signal = item2.GetToken<string>("$.signal");
                        dataModel.Details.Add(dataItem);
                    }
                }

                QueryResultDataSource22.Add(dataModel);
            }
        }

        /// <summary>
        /// Reset clears `_fileId`, so leftover upload events are ignored while the local file is
        /// parsed on a worker thread.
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
        /// Builds two tables, the start-block data and one row for each table record, and publishes
        /// them; with no rows it only shows a tip.
        /// </summary>
        public override void Export()
        {
            if (!QueryResultDataSource22.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }
            #region 启停数据表
            var dt1 = GetStartBlockDataTable();
            #endregion

            #region 采集数据表
            var dt2 = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType22"));
            #region 列名
            // Signal columns run from 16 down to 7; the row indexes below keep the same order, so
            // both must change together.
            dt2.Columns.AddRange(
                new[] {
                     new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Time")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicenseNum")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Longitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Latitude")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Speed")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Altitude")),
                    new DataColumn(ResourceHelper.FindKey("SignalType16")),
                    new DataColumn(ResourceHelper.FindKey("SignalType15")),
                    new DataColumn(ResourceHelper.FindKey("SignalType14")),
                    new DataColumn(ResourceHelper.FindKey("SignalType13")),
                    new DataColumn(ResourceHelper.FindKey("SignalType12")),
                    new DataColumn(ResourceHelper.FindKey("SignalType11")),
                    new DataColumn(ResourceHelper.FindKey("SignalType10")),
                    new DataColumn(ResourceHelper.FindKey("SignalType9")),
                    new DataColumn(ResourceHelper.FindKey("SignalType8")),
                    new DataColumn(ResourceHelper.FindKey("SignalType7"))
                }
                );
            #endregion
            foreach (var item in QueryResultDataSource22)
            {
                DataRow row = dt2.NewRow();
                row[0] = item.DTime;
                row[1] = item.DriverLicenseNum;
                row[2] = item.Longitude;
                row[3] = item.Latitude;
                row[4] = item.Speed;
                row[5] = item.Altitude;
                row[6] = item.Signal16;
                row[7] = item.Signal15;
                row[8] = item.Signal14;
                row[9] = item.Signal13;
                row[10] = item.Signal12;
                row[11] = item.Signal11;
                row[12] = item.Signal10;
                row[13] = item.Signal9;
                row[14] = item.Signal8;
                row[15] = item.Signal7;

                dt2.Rows.Add(row);
            }
            #endregion
            ExportDatasModel exportDatas = new ExportDatasModel()
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}", ResourceHelper.FindKey("JtDrivingDataCollect_DataType22"), DateTime.Now),
                Datas = new List<DataTable>() { dt1, dt2 }
            };
            // Saving the tables is left to whoever handles ExportDatasEvent; the file name carries
            // the export time, as in "…_20240101120000".
            _eventAggregator.GetEvent<ExportDatasEvent>().Publish(exportDatas);
        }

        /// <summary>
        /// Clears table, cache, progress and the tracked file. The chart curves are left alone
        /// here; ReadVdrFile clears them itself when a new file is parsed.
        /// </summary>
        public override void Reset()
        {
            QueryResultDataSource22.Clear();
            _dataCache.Clear();
            ReportMessage = string.Empty;
            ReportProgress = 0;
            _fileId = string.Empty;
            _fileLen = 0;
        }

        public override void Unload()
        {
            // Only the upload subscription is removed here; the scroll-item subscription made in
            // Subscribe stays registered.
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Unsubscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }
    }
}
