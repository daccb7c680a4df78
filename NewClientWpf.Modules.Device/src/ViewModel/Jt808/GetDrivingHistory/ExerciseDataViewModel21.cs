/*
 * Loads JT808 driving-recorder storage records of data type 33 into a result collection and a
 * time-based line chart. The data comes from an old-format JSON reply, from a recorder file the
 * terminal uploads and this client then downloads, or from a file imported locally. For the
 * getVehicleDrivingRecorderFile reply, LoadData only records the file guid and expected length.
 * Upload progress events carrying that guid drive the progress bar, and on completion the file is
 * downloaded to the temp folder and parsed by ReadVdrFile. ReadVdrFile runs off the UI thread,
 * decodes big-endian binary blocks through unmanaged buffers, and fills both the result collection
 * and _dataCache. The chart series are rebuilt from _dataCache when the axis range changes, and
 * appended to when scrolled rows arrive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Events;
using LiveCharts.Wpf;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using NewClientWpf.Data.DrivingRecorder;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    /// <summary>
    /// JT808交通运输车辆行驶记录仪存储数据ViewModel
    /// </summary>
    public class ExerciseDataViewModel21 : HeiBiaoExerciseDataBase
    {
        #region 命令

        /// <summary>
        /// Bound to the chart's range-changed event; InitCommand wraps OnRangeChanged in it, so the
        /// visible curves follow the axis window.
        /// </summary>
        public ICommand RangeChangedCommand { get; private set; }

        #endregion

        /// <summary>
        /// Set by LoadData when the reply's orginalCmd is getVehicleDrivingRecorderFile; it then
        /// takes the file-upload path instead of parsing JSON blocks.
        /// </summary>
        private bool _isNewStandard2021;
        /// <summary>
        /// Guid of the file the terminal is uploading; upload progress messages with any other
        /// FileId are ignored. Reset sets it to an empty string.
        /// </summary>
        private string _fileId;
        /// <summary>
        /// Expected file length taken from the JSON item whose fileType equals _fileType; upload
        /// percentages divide by it, and 0 means no length is known yet.
        /// </summary>
        private long _fileLen;
        /// <summary>
        /// Only JSON file items with this fileType supply _fileLen; it matches the DataType set in
        /// the constructor.
        /// </summary>
        private int _fileType = 33;

        /// <summary>
        /// All records parsed from recorder files; OnRangeChanged filters this list by time to
        /// refill the curves, while the result collection feeds the table and export.
        /// </summary>
        private readonly List<DrivingDataModel21> _dataCache = new List<DrivingDataModel21>();

        /// <summary>
        /// The order matters: DataType is compared in LoadOldVersionData, and InitCurves creates
        /// the ChartValues collections before Subscribe attaches handlers that append to them.
        /// </summary>
        public ExerciseDataViewModel21()
        {
            DataType = 33;
            QueryResultDataSource21 = new ObservableCollection<DrivingDataModel21>();
            InitCommand();
            InitCurves();
            Subscribe();
        }

        #region 数据源

        /// <summary>
        /// Rows shown in the table and exported by Export; filled by LoadOldVersionData or
        /// ReadVdrFile and cleared by LoadData and Reset.
        /// </summary>
        public ObservableCollection<DrivingDataModel21> QueryResultDataSource21 { get; set; }
        #region 曲线数据绑定

        // Charts    
        public Func<double, string> Formatter { get; set; }
        /// <summary>
        /// Y-axis labels come from CommonHelper.GetSpeedWithUnit, with null replaced by an empty
        /// string so the axis never gets a null label.
        /// </summary>
        public Func<double, string> YFormatter { get; set; }

        #region 曲线

        /// <summary>
        /// 图表资源
        /// </summary>
        public SeriesCollection Series { get; set; }

        /// <summary>
        /// 速度 曲线
        /// </summary>
        public ChartValues<DateModel> SpeedValues { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal7Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal8Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal9Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal10Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal11Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal12Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal13Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal14Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal15Values { get; set; }

        /// <summary>
        /// 信号状态 曲线
        /// </summary>
        public ChartValues<DateModel> Signal16Values { get; set; }

        /// <summary>
        /// X-axis bounds and spacing are all measured in DateTime ticks (100 ns each), because the
        /// chart mapper uses RecordTime.Ticks as X.
        /// </summary>
        private double _axisMin;
        private double _axisMax;
        private double _axisStep;
        private double _axisUnit;

        /// <summary>
        /// Read back by OnRangeChanged as the start of the visible time window; setting it raises
        /// change notification through SetProperty.
        /// </summary>
        public double AxisMin
        {
            get { return _axisMin; }
            set { SetProperty(ref _axisMin, value); }
        }

        public double AxisMax
        {
            get { return _axisMax; }
            set { SetProperty(ref _axisMax, value); }
        }

        public double AxisStep
        {
            get { return _axisStep; }
            set { SetProperty(ref _axisStep, value); }
        }

        /// <summary>
        /// Ticks per X unit; 1e7 ticks is one second, so with AxisStep of 1e7 the chart places one
        /// labelled separator per second.
        /// </summary>
        public double AxisUnit
        {
            get { return _axisUnit; }
            set { SetProperty(ref _axisUnit, value); }
        }

        private string _curveTitle;

        /// <summary>
        /// Holds the plate number and plate type read from the recorder file's starting block;
        /// Reset empties it.
        /// </summary>
        public string CurveTitle
        {
            get { return _curveTitle; }
            set { SetProperty(ref _curveTitle, value); }
        }

        private string _xAxisTitle;

        /// <summary>
        /// Shows the localized "Time" label followed by the visible window as HH:mm:ss~HH:mm:ss;
        /// rewritten whenever the window is set or changes.
        /// </summary>
        public string XAxisTitle
        {
            get { return _xAxisTitle; }
            set { SetProperty(ref _xAxisTitle, value); }
        }

        private double _xPointer;

        /// <summary>
        /// Cursor X position in ticks; InitCurves sets it to DateTime.MinValue.Ticks, which is 0.
        /// </summary>
        public double XPointer
        {
            get { return _xPointer; }
            set
            {
                SetProperty(ref _xPointer, value);
            }
        }

        private double _yPointer;

        public double YPointer
        {
            get { return _yPointer; }
            set
            {
                SetProperty(ref _yPointer, value);
            }
        }

        #endregion

        #endregion

        #region 行驶记录仪文件上传进度

        private double _reportProgress;

        /// <summary>
        /// Fraction from 0 to 1 shared by the upload and download phases; UpdateProgress sets it on
        /// the UI thread together with ReportMessage.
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
        /// Turned on when an upload starts and off when a download reports completion at 1.0 or
        /// more.
        /// </summary>
        public bool ShowProgress
        {
            get { return _showProgress; }
            set { SetProperty(ref _showProgress, value); }
        }

        #endregion 

        #endregion

        #region 命令实现

        /// <summary>
        /// Creates the single command; it has no CanExecute, so it is always enabled.
        /// </summary>
        private void InitCommand()
        {
            RangeChangedCommand = new DelegateCommand<RangeChangedEventArgs>(OnRangeChanged);
        }

        /// <summary>
        /// Takes the window from the bound AxisMin/AxisMax tick values rather than from the event
        /// arguments, then rebuilds all eleven series from _dataCache. For example, AxisMin
        /// 08:00:00 and AxisMax 08:00:10 keep the records timed 08:00:00 through 08:00:10
        /// inclusive.
        /// </summary>
        private void OnRangeChanged(RangeChangedEventArgs e)
        {
            var startTime = new DateTime((long)AxisMin);
            var endTime = new DateTime((long)AxisMax);
            XAxisTitle = $"{ResourceHelper.FindKey("Time")}({startTime:HH:mm:ss}~{endTime:HH:mm:ss})";

            // All series are filtered by the speed point's time; each record's signal points are
            // built with the same time t in ReadVdrFile, so this keeps the series aligned point
            // for point.
            var data = _dataCache.Where(r => r.SpeedData.RecordTime >= startTime && r.SpeedData.RecordTime <= endTime).ToList();
            // Each series is cleared before it is refilled, so the chart shows only the current
            // window rather than growing with every pan or zoom.
            SpeedValues.Clear();
            SpeedValues.AddRange(data.Select(r => r.SpeedData));
            Signal7Values.Clear();
            Signal7Values.AddRange(data.Select(r => r.Signal7Data));
            Signal8Values.Clear();
            Signal8Values.AddRange(data.Select(r => r.Signal8Data));
            Signal9Values.Clear();
            Signal9Values.AddRange(data.Select(r => r.Signal9Data));
            Signal10Values.Clear();
            Signal10Values.AddRange(data.Select(r => r.Signal10Data));
            Signal11Values.Clear();
            Signal11Values.AddRange(data.Select(r => r.Signal11Data));
            Signal12Values.Clear();
            Signal12Values.AddRange(data.Select(r => r.Signal12Data));
            Signal13Values.Clear();
            Signal13Values.AddRange(data.Select(r => r.Signal13Data));
            Signal14Values.Clear();
            Signal14Values.AddRange(data.Select(r => r.Signal14Data));
            Signal15Values.Clear();
            Signal15Values.AddRange(data.Select(r => r.Signal15Data));
            Signal16Values.Clear();
            Signal16Values.AddRange(data.Select(r => r.Signal16Data));
        }

        /// <summary>
        /// Empties all eleven series on the UI thread. It is queued through the dispatcher, so it
        /// can run after the caller returns; _dataCache and the result collection are left
        /// untouched.
        /// </summary>
        private void ClearCurves()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // 清除数据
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

        /// <summary>
        /// 初始化曲线数据
        /// </summary>
        private void InitCurves()
        {
            // One ChartValues collection per series: speed plus signals 7 to 16. They must exist
            // before the SeriesCollection below binds to them.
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

            //specifies how LiveCharts interacts with your class
            //in this case we use the RecordTime and DataValue properties 
            CartesianMapper<DateModel> mapper = Mappers.Xy<DateModel>()
                .X(dayModel => dayModel.RecordTime.Ticks) //use DateTime.Ticks as X
                .Y(dayModel => dayModel.DataValue); //use the value property as Y

            // The chart starts centred on the current time with a 10-second window: now minus 5 s
            // to now plus 5 s, that is 100,000,000 ticks wide.
            var now = DateTime.Now;

            AxisMin = (now.Ticks - TimeSpan.FromSeconds(5).Ticks);
            AxisMax = (now.Ticks + TimeSpan.FromSeconds(5).Ticks);
            // Step X轴大刻度大小
            AxisStep = TimeSpan.FromSeconds(1).Ticks;
            // 1e7 ticks per second, matching the 100 ns DateTime tick.
            AxisUnit = (1e7); // 1bit/100ns
            // Labels convert the tick value on the axis back to a DateTime and show only the time
            // of day.
            Formatter = value =>
            new DateTime((long)value).ToString("HH:mm:ss");

            //y轴格式
            YFormatter = x => CommonHelper.GetSpeedWithUnit(x) ?? "";

            // Registers the mapper globally for DateModel, so any LiveCharts chart plotting
            // DateModel uses Ticks as X and DataValue as Y.
            Charting.For<DateModel>(mapper);

            //每次封装的方式来创建样式
            SeriesCollection sc = new SeriesCollection(mapper)
            {
                new LineSeries  //折线图
                {
                    // Series order is speed first, then signal types 7 to 16. The legend titles
                    // come from resource keys CarSpeed and SignalType7 through SignalType16.
                    Values = SpeedValues,
                    Fill = Brushes.Transparent,
                    Title = ResourceHelper.FindKey("CarSpeed"),
                    LineSmoothness = 0, //不圆滑
                    Foreground = Brushes.Black,
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal7Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType7"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal8Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType8"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal9Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType9"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal10Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType10"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal11Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType11"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal12Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType12"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal13Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType13"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal14Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType14"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal15Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType15"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                },
                new LineSeries  //折线图
                {
                    Values = Signal16Values,
                    Fill =  Brushes.Transparent,
                    Title = ResourceHelper.FindKey("SignalType16"),
                    LineSmoothness = 0, //不圆滑
                    PointGeometry = null
                }
            };

            //将我们封装写好的样式传给Series，此时sc就是我们要用的图表数据源
            Series = sc;

            // 光标值
            XPointer = DateTime.MinValue.Ticks;
            YPointer = 0.0;

            // Uses the same now ±5 s as AxisMin/AxisMax so the title matches the initial window.
            XAxisTitle = $"{ResourceHelper.FindKey("Time")}({now.AddSeconds(-5):HH:mm:ss}~{now.AddSeconds(5):HH:mm:ss})";
        }

        /// <summary>
        /// Upload progress messages feed the progress bar and start the download; scroll events
        /// append rows to the curves.
        /// </summary>
        private void Subscribe()
        {
            // 订阅行驶记录仪文件上传进度消息通知
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Subscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
            // Publishers of this event send DrivingDataModel21 rows; OnScrollItemChanged adds only
            // the ones newer than what the speed curve already holds.
            _eventAggregator.GetEvent<DrivingStatusScrollItemChangedEvent>().Subscribe(OnScrollItemChanged);
        }

        /// <summary>
        /// Appends scrolled rows without clearing, avoiding duplicates by time. A null list is
        /// ignored.
        /// </summary>
        private void OnScrollItemChanged(List<DrivingDataModel21> items)
        {
            if (items == null)
            {
                return;
            }
            // The cutoff is the latest time already on the speed curve, or the first item's time
            // when the curve is empty. Because the filter below is strictly later, rows at exactly
            // the cutoff are skipped. For example, a curve ending at 08:00:05 receives rows from
            // 08:00:06 on.
            var maxTime = items.First().SpeedData.RecordTime;
            if (SpeedValues.Any())
            {
                maxTime = SpeedValues.Max(r => r.RecordTime);
            }

            // Rows are filtered once by speed time and the same list feeds every series, so all
            // eleven stay the same length.
            var data = items.Where(r => r.SpeedData.RecordTime > maxTime).ToList();

            SpeedValues.AddRange(data.Select(r => r.SpeedData));
            
            Signal7Values.AddRange(data.Select(r => r.Signal7Data));
            
            Signal8Values.AddRange(data.Select(r => r.Signal8Data));
            
            Signal9Values.AddRange(data.Select(r => r.Signal9Data));
            
            Signal10Values.AddRange(data.Select(r => r.Signal10Data));
            
            Signal11Values.AddRange(data.Select(r => r.Signal11Data));
            
            Signal12Values.AddRange(data.Select(r => r.Signal12Data));
            
            Signal13Values.AddRange(data.Select(r => r.Signal13Data));
            
            Signal14Values.AddRange(data.Select(r => r.Signal14Data));
            
            Signal15Values.AddRange(data.Select(r => r.Signal15Data));
            
            Signal16Values.AddRange(data.Select(r => r.Signal16Data));
        }

        /// <summary>
        /// 接收到行驶记录仪文件上传进度
        /// </summary>
        /// <param name="message"></param>
        private void OnRecievedReportDrivingRecorderFileUploadMessage(DrivingRecorderFileUploadMessage message)
        {
            // Only progress for the file guid stored by LoadData is handled; messages for other
            // uploads, or any message after Reset, return here.
            if (_fileId != message.FileId)
            {
                return;
            }

            // Upload and download share the same progress bar and message; each status resets or
            // advances them through UpdateProgress.
            switch (message.UploadStatus)
            {
                    // 上传失败
                case DrivingRecorderFileUploadMsgType.Failed:
                    {
                        // The text shows the last percentage reached, read from ReportProgress
                        // before the queued update resets the bar to 0.
                        UpdateProgress(0, $"{ResourceHelper.FindKey("UploadingFailed")}({ReportProgress:p0})");
                        break;
                    }
                // 上传中
                case DrivingRecorderFileUploadMsgType.Uploading:
                    {
                        // 未开始
                        if (_fileLen == 0)
                        {
                            // Without an expected length from LoadData a percentage cannot be
                            // computed, so uploading messages are ignored.
                            return;
                        }

                        // FileSize here is the uploaded byte count so far; for example, 512 of
                        // 2048 gives 0.25, shown as 25% with the p0 format.
                        var percent = message.FileSize * 1.0f / _fileLen;

                        UpdateProgress(percent, $"{ResourceHelper.FindKey("Uploading")}({percent:p0})");

                        // 已完成
                        if (_fileLen == message.FileSize)
                        {
                            // When the uploaded size equals the expected length, a second update
                            // replaces the percentage text with the "Uploaded" message at 1.0.
                            UpdateProgress(1.0, ResourceHelper.FindKey("Uploaded") ?? "");
                        }

                        break;
                    }
                // 开始上传
                case DrivingRecorderFileUploadMsgType.StartUpload:
                    {
                        // Shows the progress panel; ReportDownloadProgress hides it again once the
                        // download reaches 100%.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ShowProgress = true;
                        });
                        UpdateProgress(0, ResourceHelper.FindKey("UploadingStarted") ?? "");
                        break;
                    }
                // 上传完成
                case DrivingRecorderFileUploadMsgType.Completed:
                    {
                        // 开始下载
                        UpdateProgress(0, ResourceHelper.FindKey("Downloading") ?? "");

                        // 下载路径为空的话进度界面显示错误
                        if (string.IsNullOrEmpty(message.FileUrl))
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                ReportMessage = ResourceHelper.FindKey("DownloadUrlEmpty") ?? "";
                            });
                            return;
                        }

                        // 下载文件
                        Task.Factory.StartNew(() =>
                        {
                            // The download goes to the system temp folder under the file name
                            // taken from the URL; an existing file with that name is handed to the
                            // download helper at the same path.
                            var destFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(message.FileUrl));
                            // Downloading runs on a worker task. Judging by the arguments,
                            // ReportDownloadProgress receives progress, ReadVdrFile receives the
                            // downloaded path, and the last lambda shows the failure message on
                            // the UI thread.
                            FileDownloadHelper.DownloadFile(message.FileUrl, destFile, message.FileSize, ReportDownloadProgress, ReadVdrFile, () =>
                            {
                                // 下载失败
                                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    ReportMessage = ResourceHelper.FindKey("DownloadFailed");
                                });
                            });
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Parses a binary recorder file on a background thread: from ImportVdrFile's task or after
        /// a download. Each block is a RecordBlockDefineSeg_S header followed by a payload.
        /// Starting blocks set CurveTitle, driving-status blocks become DrivingDataModel21 rows,
        /// and all other blocks are skipped. Records are published only after the whole file
        /// parses; on any exception none are added.
        /// </summary>
        private void ReadVdrFile(string filePath)
        {
            CommonHelper.Info("read vdr file : " + filePath);
            //先两边跳上5s
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Sets a loading flag and resets the axes to now ±5 s on the UI thread before
                // parsing, so an earlier file's window is not left showing.
                IsLoadingFile = true;

                var now = DateTime.Now;
                AxisMin = (now.Ticks - TimeSpan.FromSeconds(5).Ticks);
                AxisMax = (now.Ticks + TimeSpan.FromSeconds(5).Ticks);
                // Step X轴大刻度大小
                AxisStep = TimeSpan.FromSeconds(1).Ticks;
                AxisUnit = (1e7); // 1bit/100ns

                XAxisTitle = $"{ResourceHelper.FindKey("Time")}({now.AddSeconds(-5):HH:mm:ss}~{now.AddSeconds(5):HH:mm:ss})";
            });

            // 清除曲线数据
            ClearCurves();

            // Collected locally and handed to the cache and table in one batch, so a file that
            // fails halfway adds nothing.
            List<DrivingDataModel21> records = new List<DrivingDataModel21>();

            // Two unmanaged buffers are reused for every block: DS_ptr for driving-status payloads
            // and unmanagedPointer for headers. The finally block below frees both. Starting
            // blocks get their own buffer, sized sBlock and freed per block.
            var sBlock = Marshal.SizeOf(typeof(StartingRecordBlock_S));
            var DS = Marshal.SizeOf(typeof(DrivingStatusRecord_S));
            IntPtr DS_ptr = Marshal.AllocHGlobal(DS);

            var marshalSize = Marshal.SizeOf(typeof(RecordBlockDefineSeg_S));
            IntPtr unmanagedPointer = Marshal.AllocHGlobal(marshalSize);

            // Running 1-based row number, counted over driving-status blocks only; it becomes each
            // row's Id.
            var index = 0;
            try
            {
            // The file is opened read-only; both the reader and the stream are disposed when
            // parsing ends or throws.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs, Encoding.ASCII))
            {
                // Reads until the stream position reaches the end, so the file must consist
                // entirely of whole header-plus-payload blocks; a short read makes Marshal.Copy
                // throw, which is caught below.
                while (br.BaseStream.Position != br.BaseStream.Length)
                {
                    // Copies the raw header bytes into unmanaged memory and marshals them as
                    // RecordBlockDefineSeg_S, which gives the layout of MFmt, SFmt and BlockSize.
                    var readBytes = br.ReadBytes(marshalSize);
                    Marshal.Copy(readBytes, 0, unmanagedPointer, marshalSize);
                    var dataHeader = Marshal.PtrToStructure<RecordBlockDefineSeg_S>(unmanagedPointer);

                    // BlockSize is stored big-endian, so it is byte-swapped and then taken as an
                    // unsigned 16-bit value, in the range 0 to 65535.
                    int blockLen = (ushort)IPAddress.NetworkToHostOrder(dataHeader.BlockSize);
                    // A header with SFmt 0xFB is read as a StartingRecordBlock_S and supplies the
                    // plate number and type for the chart title.
                    if (dataHeader.SFmt == 0xFB)
                    {
                        var sPtr = Marshal.AllocHGlobal(sBlock);
                        // The payload length is BlockSize × 16 − 6 bytes; for example, BlockSize 3
                        // means 42 bytes follow the header. The same formula is used for every
                        // block type below.
                        blockLen = blockLen * 16 - 6;
                        // At most the structure's size is copied, so a longer payload cannot
                        // overrun the buffer; the whole payload is still consumed from the stream.
                        Marshal.Copy(br.ReadBytes(blockLen), 0, sPtr, Math.Min(blockLen, sBlock));
                        var beginning = Marshal.PtrToStructure<StartingRecordBlock_S>(sPtr);
                        // Plate strings are decoded with the system default code page.
                        var plateNo = beginning.PlateNo.BytesToString(Encoding.Default);
                        var plateNoType = beginning.VehicleType.BytesToString(Encoding.Default);

                        Marshal.FreeHGlobal(sPtr);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            CurveTitle = $"{ResourceHelper.FindKey("PlateIdNo")}: {plateNo} {ResourceHelper.FindKey("PlateIdNoType")}: {plateNoType}";
                        });
                        // Skips the driving-status checks; the stream is already positioned at the
                        // next header.
                        continue;
                    }
                    //行驶状态
                    else if (dataHeader.MFmt == 0x21 && dataHeader.SFmt == 0x11 && dataHeader.SFmt != 0xFC && dataHeader.SFmt != 0xFE)
                    {
                        // Payload length uses the same BlockSize × 16 − 6 formula; at most
                        // sizeof(DrivingStatusRecord_S) bytes are copied into the shared DS_ptr
                        // buffer.
                        blockLen = blockLen * 16 - 6;
                        Marshal.Copy(br.ReadBytes(blockLen), 0, DS_ptr, Math.Min(blockLen, DS));
                        var DSObj = Marshal.PtrToStructure<DrivingStatusRecord_S>(DS_ptr);

                        // Incremented before the row is built, so the first driving-status record
                        // gets Id "1".
                        index++;

                        // GpsTime is BCD-encoded and becomes t, the record time shared by the
                        // table row and every chart point built from this record.
                        var t = DSObj.GpsTime.BcdToDateTime();
                        DrivingDataModel21 model = new DrivingDataModel21
                        {
                            Id = index.ToString(),

                            DTime = t.ToString("yyyy-MM-dd HH:mm:ss"),
                            OdometerReadingsSpd = CommonHelper.GetSpeedWithUnit(DSObj.GnssSpeed) ?? "",
                        };

                        // Latitude, longitude and altitude are big-endian in the file and are
                        // swapped to host order before CommonHelper formats them.
                        var lat = IPAddress.NetworkToHostOrder(DSObj.Latitude);
                        var lng = IPAddress.NetworkToHostOrder(DSObj.Longitude);
                        var altitude = IPAddress.NetworkToHostOrder(DSObj.Altitude);

                        model.Latitude = CommonHelper.GetDrivingRecorderPosLatOrLng(lat);
                        model.Longitude = CommonHelper.GetDrivingRecorderPosLatOrLng(lng);
                        model.Altitude = CommonHelper.GetDrivingRecorderAltitude(altitude);

                        // The stored direction is doubled to get the bearing passed to
                        // FormatGpsDirection; for example, a stored 45 becomes 90.
                        var bearing = (uint)DSObj.Direction * 2;

                        model.Speed = $"{DSObj.Speed} km/h({CommonHelper.FormatGpsDirection(bearing)})";

                        // Speed is plotted as the raw Speed field against time t.
                        model.SpeedData = new DateModel
                        {
                            RecordTime = t,
                            DataValue = DSObj.Speed
                        };
                        // The switch-signal word is big-endian; bits 6 to 15 map to signal types 7
                        // to 16.
                        var switchSignal = IPAddress.NetworkToHostOrder(DSObj.SwitchSignal);

                        // Each signal gets a description for the table and a chart point. The
                        // third argument to GetSignalDataModel rises by 10 per signal, from 310
                        // for bit 6 to 400 for bit 15.
                        model.Signal7 = CommonHelper.GetSignalDesc(BitHelper.BitGet(6, switchSignal), 7).Item2;
                        model.Signal7Data = CommonHelper.GetSignalDataModel(6, switchSignal, 310, t);

                        model.Signal8 = CommonHelper.GetSignalDesc(BitHelper.BitGet(7, switchSignal), 8).Item2;
                        model.Signal8Data = CommonHelper.GetSignalDataModel(7, switchSignal, 320, t);

                        model.Signal9 = CommonHelper.GetSignalDesc(BitHelper.BitGet(8, switchSignal), 9).Item2;
                        model.Signal9Data = CommonHelper.GetSignalDataModel(8, switchSignal, 330, t);

                        model.Signal10 = CommonHelper.GetSignalDesc(BitHelper.BitGet(9, switchSignal), 10).Item2;
                        model.Signal10Data = CommonHelper.GetSignalDataModel(9, switchSignal, 340, t);

                        model.Signal11 = CommonHelper.GetSignalDesc(BitHelper.BitGet(10, switchSignal), 11).Item2;
                        model.Signal11Data = CommonHelper.GetSignalDataModel(10, switchSignal, 350, t);

                        model.Signal12 = CommonHelper.GetSignalDesc(BitHelper.BitGet(11, switchSignal), 12).Item2;
                        model.Signal12Data = CommonHelper.GetSignalDataModel(11, switchSignal, 360, t);

                        model.Signal13 = CommonHelper.GetSignalDesc(BitHelper.BitGet(12, switchSignal), 13).Item2;
                        model.Signal13Data = CommonHelper.GetSignalDataModel(12, switchSignal, 370, t);

                        model.Signal14 = CommonHelper.GetSignalDesc(BitHelper.BitGet(13, switchSignal), 14).Item2;
                        model.Signal14Data = CommonHelper.GetSignalDataModel(13, switchSignal, 380, t);

                        model.Signal15 = CommonHelper.GetSignalDesc(BitHelper.BitGet(14, switchSignal), 15).Item2;
                        model.Signal15Data = CommonHelper.GetSignalDataModel(14, switchSignal, 390, t);

                        model.Signal16 = CommonHelper.GetSignalDesc(BitHelper.BitGet(15, switchSignal), 16).Item2;
                        model.Signal16Data = CommonHelper.GetSignalDataModel(15, switchSignal, 400, t);
                        // Status bits 0 to 7 of the Status field map to data status types 1 to 8;
                        // Status is read as-is, without a byte swap.
                        model.Status1 = CommonHelper.GetDataStatusDesc(1, BitHelper.BitGet(0, DSObj.Status)).Item2;
                        model.Status2 = CommonHelper.GetDataStatusDesc(2, BitHelper.BitGet(1, DSObj.Status)).Item2;
                        model.Status3 = CommonHelper.GetDataStatusDesc(3, BitHelper.BitGet(2, DSObj.Status)).Item2;
                        model.Status4 = CommonHelper.GetDataStatusDesc(4, BitHelper.BitGet(3, DSObj.Status)).Item2;
                        model.Status5 = CommonHelper.GetDataStatusDesc(5, BitHelper.BitGet(4, DSObj.Status)).Item2;
                        model.Status6 = CommonHelper.GetDataStatusDesc(6, BitHelper.BitGet(5, DSObj.Status)).Item2;
                        model.Status7 = CommonHelper.GetDataStatusDesc(7, BitHelper.BitGet(6, DSObj.Status)).Item2;
                        model.Status8 = CommonHelper.GetDataStatusDesc(8, BitHelper.BitGet(7, DSObj.Status)).Item2;

                        // Only driving-status blocks produce rows.
                        records.Add(model);
                    }
                    else
                    {
                        // Any other block type is read and discarded to keep the stream aligned on
                        // the next header.
                        blockLen = blockLen * 16 - 6;
                        br.ReadBytes(blockLen);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // On any read or marshalling failure the error is logged and the loading flag is
                // cleared. The method returns before touching the cache or table, while the
                // finally block still frees the shared buffers.
                CommonHelper.Info("read vdr file failed : " + filePath + " " + ex);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoadingFile = false;
                });
                return;
            }
            finally
            {
                // 清除
                Marshal.FreeHGlobal(unmanagedPointer);
                Marshal.FreeHGlobal(DS_ptr);
            }

            // The cache is appended, not replaced; callers such as ImportVdrFile reset it first.
            _dataCache.AddRange(records);

            // Table rows and the axis window are updated together on the UI thread. The curves
            // themselves fill later, through OnRangeChanged or scroll events.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                QueryResultDataSource21.AddRange(records);
                if (records.Any())
                {
                    // The window is set to 10 seconds starting one second before the first record;
                    // for example, a first record at 08:00:00 gives 07:59:59~08:00:09.
                    var t = records.First().SpeedData.RecordTime;
                    AxisMin = (t.AddSeconds(-1).Ticks);
                    AxisMax = (t.AddSeconds(9).Ticks);

                    XAxisTitle = $"{ResourceHelper.FindKey("Time")}({t.AddSeconds(-1):HH:mm:ss}~{t.AddSeconds(9):HH:mm:ss})";
                }

                // Cleared in the same dispatcher call that adds the rows, so the loading indicator
                // ends once results are visible. With no records, the axes keep the now ±5 s
                // window set earlier.
                IsLoadingFile = false;
            });

            CommonHelper.Info("end read vdr file : " + filePath);
        }

        /// <summary>
        /// Receives download progress as a fraction. At 1.0 or above it hides the progress panel
        /// and shows "Downloaded"; otherwise it shows the percentage with one decimal, for example
        /// 0.125 as 12.5%.
        /// </summary>
        private void ReportDownloadProgress(double p)
        {
            if (p >= 1.0)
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
        /// Every progress change goes through here, so ReportMessage and ReportProgress are always
        /// updated together on the UI thread, whichever thread reports.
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
        /// Appends ten entries to model.Signals for bits 6 to 15, labelled as signal types 7 to 16;
        /// LoadOldVersionData reads them back by index 0 to 9.
        /// </summary>
        private void GetSignalInfo(int signal, DrivingDataModel21 model)
        {
            for (int i = 6; i < 16; i++)
            {
                var desc = CommonHelper.GetSignalDesc(BitHelper.BitGet(i, signal), i + 1);
                var item = new KeyValueModel
                {
                    Name = desc.Item1,
                    Value = desc.Item2
                };
                model.Signals.Add(item);
            }
        }

        /// <summary>
        /// Appends eight entries to model.DataStatus for bits 0 to 7, labelled as status types 1 to
        /// 8; LoadOldVersionData reads indexes 0 to 7.
        /// </summary>
        private void GetDataStatusInfo(int dataStatus, DrivingDataModel21 model)
        {
            for (int i = 0; i < 8; i++)
            {
                var desc = CommonHelper.GetDataStatusDesc(i + 1, BitHelper.BitGet(i, dataStatus));
                var item = new KeyValueModel
                {
                    Name = desc.Item1,
                    Value = desc.Item2
                };
                model.DataStatus.Add(item);
            }
        }

        #endregion

        /// <summary>
        /// A null reply is ignored. Otherwise the table and cache are cleared, and the reply's
        /// orginalCmd chooses between the new file-upload flow and direct parsing of the old JSON
        /// format.
        /// </summary>
        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            QueryResultDataSource21.Clear();
            _dataCache.Clear();

            // 新版本消息格式
            var cmd = jsonData.GetToken<string>("$.orginalCmd");

            // Any other command value, including a missing one, falls through to the old-format
            // parser.
            _isNewStandard2021 = cmd == "getVehicleDrivingRecorderFile";

            if (_isNewStandard2021)
            {
                // The guid links later upload progress messages to this request; _fileLen is set
                // only if a matching item is found below.
                _fileId = jsonData.GetToken<string>("$.data.guid");

                var items = jsonData.GetToken<JArray>("$.data.item");
                if (items == null)
                {
                    return;
                }

                // Every item is checked; if several have fileType 33, the last one's fileLen wins.
                items.ToList()?.ForEach(file =>
                {
                    var fileType = file.GetToken<int>("$.fileType");

                    if (fileType == _fileType)
                    {
                        _fileLen = file.GetToken<long>("$.fileLen");
                    }
                });

                // No rows are produced here in the new format; they arrive once the uploaded file
                // is downloaded and parsed by ReadVdrFile.
                return;
            }

            // Handles replies whose command is not the file-upload one.
            LoadOldVersionData(jsonData);
        }

        /// <summary>
        /// 加载原有版本数据
        /// </summary>
        /// <param name="jsonData"></param>
        private void LoadOldVersionData(JObject jsonData)
        {
            // Replies for a different data type than 33, set in the constructor, are ignored.
            var dataType = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != dataType)
            {
                return;
            }

            // The starting block is loaded before the data blocks even if dataBlocks turns out to
            // be missing.
            LoadStartBlock(jsonData);

            // Each JSON block becomes one table row. No chart points or Id are set on this path,
            // so the curves and _dataCache stay empty.
            var blocks = jsonData.GetToken<JArray>("$.data.dataBlocks");
            if (blocks == null)
            {
                return;
            }

            foreach (var block in blocks)
            {
                // The block time is parsed as a DateTime and formatted like ReadVdrFile rows, as
                // yyyy-MM-dd HH:mm:ss. Latitude and longitude below are integers in millionths of
                // a degree; for example, 31230416 becomes "31.230416".
                var t = block.GetToken<DateTime>("$.datetime");

                var model = new DrivingDataModel21
                {
                    DTime = t.ToString("yyyy-MM-dd HH:mm:ss"),
                    Smft = block.GetToken<string>("$.smft"),
                    Latitude = $"{block.GetToken<int>("$.loc.lat") / 1000000.0:f6}", //转换为度
                    Longitude = $"{block.GetToken<int>("$.loc.lng") / 1000000.0:f6}", //转换为度
                    Altitude = block.GetToken<string>("$.altitude"),
                    Speed = block.GetToken<string>("$.speed"),
                    OdometerReadingsSpd = block.GetToken<string>("$.odometerReadings")
                };

                // The signal and status bit fields are expanded into ten and eight named entries
                // by the two helpers below.
                var signal = block.GetToken<int>("$.signal");

                var dataStatus = block.GetToken<int>("$.dataStatus");

                GetSignalInfo(signal, model);
                GetDataStatusInfo(dataStatus, model);

                // Signals[0] through Signals[9] correspond to signal types 7 through 16, in the
                // order GetSignalInfo appends them.
                model.Signal7 = model.Signals[0].Value;
                model.Signal8 = model.Signals[1].Value;
                model.Signal9 = model.Signals[2].Value;
                model.Signal10 = model.Signals[3].Value;
                model.Signal11 = model.Signals[4].Value;
                model.Signal12 = model.Signals[5].Value;
                model.Signal13 = model.Signals[6].Value;
                model.Signal14 = model.Signals[7].Value;
                model.Signal15 = model.Signals[8].Value;
                model.Signal16 = model.Signals[9].Value;
                // DataStatus[0] through DataStatus[7] correspond to status types 1 through 8.
                model.Status1 = model.DataStatus[0].Value;
                model.Status2 = model.DataStatus[1].Value;
                model.Status3 = model.DataStatus[2].Value;
                model.Status4 = model.DataStatus[3].Value;
                model.Status5 = model.DataStatus[4].Value;
                model.Status6 = model.DataStatus[5].Value;
                model.Status7 = model.DataStatus[6].Value;
                model.Status8 = model.DataStatus[7].Value;

                QueryResultDataSource21.Add(model);

            }
        }

        #region 导入 

        /// <summary>
        /// Clears previous results and the file guid before parsing, so upload messages still in
        /// flight are ignored. Parsing then runs on a worker task, and the method returns
        /// immediately.
        /// </summary>
        public override void ImportVdrFile(string filePath)
        {
            Reset();
            Task.Factory.StartNew(() => { ReadVdrFile(filePath); });
        }
        #endregion

        #region 导出

        /// <summary>
        /// Builds two tables: the starting-block data from GetStartBlockDataTable and one row per
        /// result record. It then publishes both through ExportDatasEvent rather than writing a
        /// file itself.
        /// </summary>
        public override void Export()
        {
            // With no rows it shows the "NoTrackToExport" tip and publishes nothing.
            if (!QueryResultDataSource21.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }
            DataTable dt = GetStartBlockDataTable();//首部数据
            // The table name and the export file name use the same resource title.
            DataTable datatable = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_RecordFileTitle"));
            // 25 columns, in order: index, time, longitude, latitude, altitude, speed,
            // time-referenced speed, ten signal columns, then eight status columns. The row
            // indexes below depend on this order.
            datatable.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("IndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Time")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Longitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Latitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Altitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Speed")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_TimeRefSpeed")),
                new DataColumn(ResourceHelper.FindKey("SignalType7")),
                new DataColumn(ResourceHelper.FindKey("SignalType8")),
                new DataColumn(ResourceHelper.FindKey("SignalType9")),
                new DataColumn(ResourceHelper.FindKey("SignalType10")),
                new DataColumn(ResourceHelper.FindKey("SignalType11")),
                new DataColumn(ResourceHelper.FindKey("SignalType12")),
                new DataColumn(ResourceHelper.FindKey("SignalType13")),
                new DataColumn(ResourceHelper.FindKey("SignalType14")),
                new DataColumn(ResourceHelper.FindKey("SignalType15")),
                new DataColumn(ResourceHelper.FindKey("SignalType16")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType9")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType1")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType2")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType3")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType5")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType6")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType7")),
                new DataColumn(ResourceHelper.FindKey("DataStatusType8"))

            });
            // Rows are written in collection order; each value is the preformatted string stored
            // on the model.
            foreach (var model in QueryResultDataSource21)
            {
                var dr = datatable.NewRow();
                // Id is set only for rows parsed from a recorder file; rows from old-format JSON
                // leave it as the model's default.
                dr[0] = model.Id;
                dr[1] = model.DTime;
                dr[2] = model.Longitude;
                dr[3] = model.Latitude;
                dr[4] = model.Altitude;
                dr[5] = model.Speed;
                dr[6] = model.OdometerReadingsSpd;
                dr[7] = model.Signal7;
                dr[8] = model.Signal8;
                dr[9] = model.Signal9;
                dr[10] = model.Signal10;
                dr[11] = model.Signal11;
                dr[12] = model.Signal12;
                dr[13] = model.Signal13;
                dr[14] = model.Signal14;
                dr[15] = model.Signal15;
                dr[16] = model.Signal16;
                dr[17] = model.Status1;
                dr[18] = model.Status2;
                dr[19] = model.Status3;
                dr[20] = model.Status4;
                dr[21] = model.Status5;
                dr[22] = model.Status6;
                dr[23] = model.Status7;
                dr[24] = model.Status8;
                datatable.Rows.Add(dr);
            }

            // The file name adds the current local time as yyyyMMddHHmmss to the title, so
            // repeated exports get distinct names down to the second.
            var d = new ExportDatasModel { FileName = $"{ResourceHelper.FindKey("JtDrivingDataCollect_RecordFileTitle")}_{DateTime.Now:yyyyMMddHHmmss}", Datas = new List<DataTable> { dt, datatable } };
            _eventAggregator.GetEvent<ExportDatasEvent>().Publish(d);

        }

        #endregion

        #region 查询

        /// <summary>
        /// Clears results, cache, progress text and chart title. The chart series and axes are not
        /// touched here; ReadVdrFile resets those when a new file is read.
        /// </summary>
        public override void Reset()
        {
            QueryResultDataSource21.Clear();
            _dataCache.Clear();
            ReportMessage = string.Empty;
            ReportProgress = 0;
            CurveTitle = string.Empty;

            // With the guid emptied, upload messages that carry a guid no longer match and are
            // dropped in OnRecievedReportDrivingRecorderFileUploadMessage.
            _fileId = string.Empty;
            _fileLen = 0;
        }
        #endregion

        /// <summary>
        /// Detaches the upload-progress handler from the event aggregator, so later upload messages
        /// no longer reach this view model.
        /// </summary>
        public override void Unload()
        {
            _eventAggregator.GetEvent<ReportDrivingRecorderFileUploadEvent>().Unsubscribe(OnRecievedReportDrivingRecorderFileUploadMessage);
        }
    }
}
