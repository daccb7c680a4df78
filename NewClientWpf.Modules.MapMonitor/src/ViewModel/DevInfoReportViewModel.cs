/*
 * Collects device report rows for a monitoring grid from events on the event aggregator.
 * Video-frame task results arrive as JSON and driver identity results arrive as models, and both
 * become DevReportModel rows. These rows are merged into ReportDataSource through
 * OnAddDevInfoReport, which keeps the list newest first and empties it once it holds 1000 rows.
 * Driver results also start a face-library query, whose reply later fills that row's FaceUrl. The
 * commands work on the same list: export copies it into a DataTable, a right click records the row
 * under the pointer for deletion, and a double click opens a comparison window or a media viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.MapMonitor.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    [Export]
    public class DevInfoReportViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Row picked by the last right click on a text cell. DeleteEvent removes it and resets it
        /// to null, so a second delete without a new right click does nothing.
        /// </summary>
        private DevReportModel _selectedItem;
        /// <summary>
        /// Network service used only by SearchFaceById to query the face library.
        /// </summary>
        private IJt808NetService jt808;

        [ImportingConstructor]
        public DevInfoReportViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The list is created before subscribing because the handlers, dispatched on the UI
            // thread, add to it.
            ReportDataSource = new ObservableCollection<DevReportModel>();
            Subscribe();
            InitCommand();
            jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        #region 命令

        public ICommand ExportCommand { get; private set; }
        public ICommand ShowSnapshotFileCommand { get; private set; }
        public ICommand MouseDoubleClickCommand { get; private set; }
        public ICommand ClearEventCommand { get; private set; }
        public ICommand DeleteEventCommand { get; private set; }
        public ICommand PreviewMouseRightButtonUpCommand { get; private set; }

        #endregion

        /// <summary>
        /// Rows are ordered by ReportTime, newest first. Among rows with equal times, the latest
        /// arrival is on top.
        /// </summary>
        public ObservableCollection<DevReportModel> ReportDataSource { get; private set; }

        private void Subscribe()
        {
            // The final true asks Prism to keep a strong reference to this subscriber, so these
            // three handlers stay live even if nothing else references the view model. The
            // video-frame subscription uses the default weak reference.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Subscribe(OnAddDevInfoReport, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ReportGetVideoFrameResultEvent>().Subscribe(OnGetVideoFrameResult, ThreadOption.UIThread);
            // Notice events carry a batch, and each entry takes the same path as a single result.
            _eventAggregator.GetEvent<ReportDriverInfoResultByNoticeEvent>().Subscribe(data =>
            {
                foreach (ReportDriverInfoResultModel item in data)
                {
                    ReportDriverInfoResult(item);
                }
            }, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ReportDriverInfoResultEvent>().Subscribe(data =>
            {
                ReportDriverInfoResult(data);
            }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Inserts e before the first row whose ReportTime is not later than e's, so the list stays
        /// sorted newest first. Example: with rows at 10:05 and 10:00 and a new 10:03 row, index 0
        /// fails (10:05 &gt; 10:03) and index 1 matches, giving 10:05, 10:03, 10:00. A row older
        /// than all others is appended at the end.
        /// </summary>
        private void OnAddDevInfoReport(DevReportModel e)
        {
            if (e == null)
            {
                return;
            }
            lock (ReportDataSource)
            {
                if (ReportDataSource.Count == 0)
                {
                    ReportDataSource.Add(e);
                    return;
                }
                // Once 1000 rows are held, the whole list is dropped rather than trimmed, and the
                // new row becomes the only one.
                if (ReportDataSource.Count >= 1000)
                {
                    ReportDataSource.Clear();
                    ReportDataSource.Add(e);
                    return;
                }
                // For a single row this gives the same result as the loop below: a newer or equal
                // row goes in front, an older one behind.
                if (ReportDataSource.Count == 1)
                {
                    if (ReportDataSource[0].ReportTime <= e.ReportTime)
                    {
                        ReportDataSource.Insert(0, e);
                        return;
                    }
                    ReportDataSource.Add(e);
                    return;
                }
                for (int i = 0; i < ReportDataSource.Count; i++)
                {
                    if (ReportDataSource[i].ReportTime <= e.ReportTime)
                    {
                        ReportDataSource.Insert(i, e);
                        return;
                    }
                }
                ReportDataSource.Add(e);
            }
        }

        /// <summary>
        /// Turns one video-frame task reply into one report row per result entry. Every row takes
        /// the reply's dateTime as ReportTime, while the per-entry time appears only in the content
        /// text.
        /// </summary>
        private void OnGetVideoFrameResult(string jsonData)
        {
            JObject json = JsonConvert.DeserializeObject<JObject>(jsonData);
            json.GetToken<string>("$.uniqueCode");
            DateTime reportTime = json.GetToken<string>("$.dateTime").ToDateTime();
            string devIdno = json.GetToken<string>("$.devIdno");
            // GetDevice may return null for an unknown devIdno. The plate fields are then left
            // empty.
            DeviceModel device = DeviceManager.Instance.GetDevice(devIdno);
            string resultString = json.GetToken<string>("$.resultString");
            if (string.IsNullOrEmpty(resultString))
            {
                return;
            }
            // resultString is a ';'-separated list of 'milliseconds|code' pairs. Entries that do
            // not split into exactly two parts, such as an empty piece after a trailing ';', are
            // skipped.
            foreach (string entry in resultString.Split(';'))
            {
                string[] parts = entry.Split('|');
                if (parts.Length == 2)
                {
                    // Convert.ToUInt64 throws on a non-numeric first part, which ends the whole
                    // loop. The value is an offset in milliseconds from ConstDef.INVALID_TIME, so
                    // '1500|0' gives that base plus 1.5 seconds, reported as success.
                    ulong milliseconds = Convert.ToUInt64(parts[0]);
                    DateTime timestamp = ConstDef.INVALID_TIME.AddMilliseconds(milliseconds);
                    // Code 0 means success; any other value means failure.
                    string result = parts[1].ToInt(1) == 0 ? ResourceHelper.FindKey("Success") : ResourceHelper.FindKey("Failed");
                    DevReportModel report = new DevReportModel
                    {
                        PlateNo = device != null ? device.DevName : string.Empty,
                        ReportType = ResourceHelper.FindKey("VideoFrameTask"),
                        ReportTime = reportTime,
                        ReportContent = string.Format("{0}:{1:yyyy-MM-dd HH:mm:ss.fff},{2}:{3}",
                            ResourceHelper.FindKey("VideoFrameTaskTimestamp"), timestamp,
                            ResourceHelper.FindKey("VideoFrameTaskResult"), result)
                    };
                    if (device != null)
                    {
                        report.PlateColor = device.PlateColor;
                    }
                    OnAddDevInfoReport(report);
                }
            }
        }

        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            ShowSnapshotFileCommand = new DelegateCommand<DevReportModel>(OnShowSnapshotFile);
            MouseDoubleClickCommand = new DelegateCommand<DevReportModel>(OnShowSnapshotFile);
            ClearEventCommand = new DelegateCommand(OnClearEvent);
            DeleteEventCommand = new DelegateCommand(OnDeleteEvent);
            PreviewMouseRightButtonUpCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonUp);
        }

        /// <summary>
        /// Walks up the visual tree from obj and returns the nearest ancestor of type T, or null
        /// when there is none. obj itself is not tested.
        /// </summary>
        public T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(obj); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T)
                {
                    return (T)parent;
                }
            }
            return default(T);
        }

        private void OnClearEvent()
        {
            lock (this)
            {
                ReportDataSource?.Clear();
            }
        }

        private void OnDeleteEvent()
        {
            if (_selectedItem == null)
            {
                return;
            }
            lock (this)
            {
                ReportDataSource.Remove(_selectedItem);
                _selectedItem = null;
            }
        }

        /// <summary>
        /// Builds one driver identity row, adds it to the list, then starts the face-library lookup
        /// that later sets FaceUrl on this same row object.
        /// </summary>
        private void ReportDriverInfoResult(ReportDriverInfoResultModel data)
        {
            string similarTypeDesc = VehicleStatusHelper.GetSimilarTypeDesc(data.similarType);
            string matchResultDesc = VehicleStatusHelper.GetMatchResultDesc(data.result);
            string plateNo = string.Empty;
            DeviceModel device = DeviceManager.Instance.GetDevice(data.DevIdno);
            if (device != null)
            {
                plateNo = device.DevName;
            }
            // The literal text "null" is treated like an empty id. A real id is wrapped in single
            // quotes before it is sent as the query's FaceId. This rewrites FaceId on the incoming
            // data object itself.
            if (data.FaceId == "null" || string.IsNullOrEmpty(data.FaceId))
            {
                data.FaceId = string.Empty;
            }
            else
            {
                data.FaceId = "'" + data.FaceId + "'";
            }
            string similarityText = ResourceHelper.FindKey("DriverIdentity_Similarity");
            // SimilarDegree is in hundredths of a percent, so 9523 becomes "95.23% ".
            // Convert.ToDateTime throws on an unparsable DateTime, and Location with its LocPos
            // must be present. PicFormat 0 is shown as JPEG and any other value as empty text.
            DevReportModel report = new DevReportModel
            {
                MediaUrl = data.Url,
                PlateNo = plateNo,
                ReportTime = Convert.ToDateTime(data.DateTime),
                ReportType = ResourceHelper.FindKey("DriverIdentityRecognition"),
                ReportContent = similarityText + ":" + string.Format("{0}% ", data.SimilarDegree * 1d / 100d) + "," + similarTypeDesc + " " + matchResultDesc + " ",
                IsFaceComparison = true,
                SimilarDegreeStr = string.Format("{0}% ", data.SimilarDegree * 1d / 100d),
                SimilarDegree = data.SimilarDegree,
                SimilarDegreeThreshold = data.SimilarDegreeThreshold,
                SimilarType = data.similarType,
                SimilarTypeStr = similarTypeDesc,
                Position = string.Format("({0},{1})", data.Location.LocPos.Lat, data.Location.LocPos.Lng),
                Result = data.result,
                PicFormat = data.PicFormat == 0 ? "JPEG" : ""
            };
            if (device != null)
            {
                report.PlateColor = device.PlateColor;
            }
            // The row is added before the lookup is sent, so a comparison window opened before the
            // reply arrives has no platform face photo.
            OnAddDevInfoReport(report);
            SearchFaceById(data.FaceId, report);
        }

        /// <summary>
        /// Records the grid row under the pointer as the delete target. An empty list marks the
        /// event handled, which stops further routing. Only hits on a TextBlock count: a click on
        /// empty space or another visual leaves _selectedItem unchanged. e.Source must be an
        /// ItemsControl, or the cast throws.
        /// </summary>
        private void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            lock (this)
            {
                if (ReportDataSource.Count == 0)
                {
                    e.Handled = true;
                }
            }
            ItemsControl source = (ItemsControl)e.Source;
            Point position = e.GetPosition(source);
            TextBlock textBlock = VisualTreeHelper.HitTest(source, position).VisualHit as TextBlock;
            if (textBlock != null)
            {
                DataGridRow row = this.GetParentObject<DataGridRow>(textBlock);
                if (row != null)
                {
                    row.IsSelected = true;
                    _selectedItem = row.DataContext as DevReportModel;
                }
            }
        }

        /// <summary>
        /// Serves both the snapshot command and double click. Face comparison rows open a
        /// DriverComparison window built from the row's stored fields. Other rows open the media
        /// viewer only when CodecType is 0 and a URL exists; MediaType 0 is an image, 1 is audio
        /// and anything else is video.
        /// </summary>
        private void OnShowSnapshotFile(DevReportModel data)
        {
            if (data == null)
            {
                return;
            }
            if (data.IsFaceComparison)
            {
                string similarTypeDesc = VehicleStatusHelper.GetSimilarTypeDesc(data.SimilarType);
                string matchResultDesc = VehicleStatusHelper.GetMatchResultDesc(data.Result);
                ReportDriverInfoResultDataModel model = new ReportDriverInfoResultDataModel
                {
                    PlateNo = data.PlateNo,
                    UploadUrl = data.MediaUrl,
                    FaceUrl = data.FaceUrl,
                    SimilarDegreeStr = data.SimilarDegreeStr
                };
                model.GpsDateTime = data.ReportTime.ToString("yyyy-MM-dd HH:mm:ss");
                model.SimilarDegreeThresholdStr = data.SimilarDegreeThresholdStr;
                model.Pos = data.Position;
                model.SimilarDegree = data.SimilarDegree;
                model.SimilarDegreeThreshold = data.SimilarDegreeThreshold;
                model.SimilarTypeStr = similarTypeDesc;
                model.SimilarType = data.SimilarType;
                model.PicFormat = data.PicFormat;
                model.Result = data.Result;
                model.ResultStr = matchResultDesc;
                DriverComparison window = new DriverComparison(model);
                window.Show();
                return;
            }
            if (data.CodecType != 0 || string.IsNullOrEmpty(data.MediaUrl))
            {
                return;
            }
            string title = Path.GetFileName(data.MediaUrl);
            MediaType mediaType = data.MediaType == 0 ? MediaType.Image : data.MediaType == 1 ? MediaType.Audio : MediaType.Video;
            _eventAggregator.GetEvent<ShowMediaViewEvent>().Publish(new MediaViewModel
            {
                MediaType = mediaType,
                Title = title,
                UrlSource = data.MediaUrl
            });
        }

        /// <summary>
        /// Queries the library for the face id, asking for page 1 with up to 10 entries. On reply
        /// it sets model.FaceUrl from the first entry, using the HTTP URL unless that is an empty
        /// string and otherwise the FTP URL. The reply is applied on the UI dispatcher, so the row
        /// changes on the same thread as every other row change. The failure callback does nothing.
        /// </summary>
        private void SearchFaceById(string faceId, DevReportModel model)
        {
            if (string.IsNullOrEmpty(faceId))
            {
                return;
            }
            QueryDriverInfoLibraryModel request = new QueryDriverInfoLibraryModel();
            request.Cmd = "queryDriverInfoLibraryFromPlatform";
            request.Certificate = string.Empty;
            request.FaceId = faceId;
            request.Page = 1;
            request.Count = 10;
            jt808.WebSocketRequest(request, faceData =>
            {
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    QueryDriverInfoLibraryResultModel result = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(faceData);
                    if (result.Data != null && result.Data.Count > 0)
                    {
                        model.FaceUrl = result.Data[0].FaceHttpUrl == "" ? result.Data[0].FaceFtpUrl : result.Data[0].FaceHttpUrl;
                    }
                }));
            }, () => { }, 30000u);
        }

        /// <summary>
        /// Copies every row, in list order, into a five-column DataTable with localized headers.
        /// The table is published under the table name plus "_" and the current time as
        /// yyyyMMddHHmmss. An empty list shows a tip instead.
        /// </summary>
        private void OnExport()
        {
            if (ReportDataSource.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }
            DataTable table = new DataTable(ResourceHelper.FindKey("MonitorDevInfoReportHeader"));
            table.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("DevInfoReportDevHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportColorHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportTypeHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportTimeHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportContentHeader"))
            });
            lock (ReportDataSource)
            {
                for (int i = 0; i < ReportDataSource.Count; i++)
                {
                    DataRow row = table.NewRow();
                    row[0] = ReportDataSource[i].PlateNo;
                    row[1] = ReportDataSource[i].PlateColor;
                    row[2] = ReportDataSource[i].ReportType;
                    row[3] = ReportDataSource[i].ReportTime.ToString("yyyy-MM-dd HH:mm:ss");
                    row[4] = ReportDataSource[i].ReportContent;
                    table.Rows.Add(row);
                }
            }
            ExportModel export = new ExportModel
            {
                FileName = table.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                Data = table
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(export);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
