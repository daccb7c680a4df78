using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// History of the driving recorder files a device has uploaded (recorder collection), queried
    /// by time range and VDR file type; an empty type asks for every type.
    /// </summary>
    public class DrivingRecorderCollectHistoryViewModel : BaseDialogViewModel
    {
        private readonly string _devId;
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private DateTime _startTime;
        private DateTime _endTime;
        private string _fileType;

        public DrivingRecorderCollectHistoryViewModel(string devId)
        {
            _devId = devId;
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Title = ResourceHelper.FindKey("QueryRecorderCollectHistory");
            StartTime = DateTime.Today;
            EndTime = DateTime.Now;
            FileTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("All"), Value = string.Empty },
                new KeyValueModel { Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType21"), Value = VdrFileType.DrivingStatus },
                new KeyValueModel { Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType22"), Value = VdrFileType.Accident },
                new KeyValueModel { Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType23"), Value = VdrFileType.OvertimeDriving },
                new KeyValueModel { Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType24"), Value = VdrFileType.DriverInfo },
                new KeyValueModel { Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType25"), Value = VdrFileType.Log }
            };
            FileType = string.Empty;
            Records = new ObservableCollection<DrivingRecorderCollectHistoryModel>();
            QueryCommand = new DelegateCommand(Query);
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { Set(() => StartTime, ref _startTime, value); }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        public List<KeyValueModel> FileTypeDataSource { get; }

        public string FileType
        {
            get { return _fileType; }
            set { Set(() => FileType, ref _fileType, value); }
        }

        public ObservableCollection<DrivingRecorderCollectHistoryModel> Records { get; }

        public ICommand QueryCommand { get; }

        public override void OnLoaded()
        {
            Query();
        }

        /// <summary>
        /// Reads the file list of a history reply ($.data.item); an empty list when the reply
        /// reports an error or holds no items.
        /// </summary>
        public static List<DrivingRecorderCollectHistoryModel> ParseRecords(string json)
        {
            var records = new List<DrivingRecorderCollectHistoryModel>();
            var reply = JsonConvert.DeserializeObject<JObject>(json);
            if (reply == null || reply.GetToken<int>("$.status") != 0)
            {
                return records;
            }
            var items = reply.GetToken<JArray>("$.data.item");
            if (items == null)
            {
                return records;
            }
            foreach (var item in items)
            {
                records.Add(new DrivingRecorderCollectHistoryModel
                {
                    Index = records.Count + 1,
                    FileType = item.GetToken<string>("$.fileType"),
                    Time = item.GetToken<string>("$.time"),
                    FileSize = item.GetToken<long>("$.fileLen"),
                    FileUrl = item.GetToken<string>("$.fileUrl")
                });
            }
            return records;
        }

        private void Query()
        {
            if (StartTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }
            var types = string.IsNullOrEmpty(FileType)
                ? string.Join(";", FileTypeDataSource.Select(t => t.Value).Where(v => v.Length > 0))
                : FileType;
            var request = new QueryCollectHistoryRequest
            {
                Cmd = JtMsgType.VehicleDrivingRecorderFileHistoryQuery,
                DevIds = _devId,
                FileType = types,
                TimeCondition = new QueryHistoryTimeCondition
                {
                    StartTime = StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = EndTime.ToString("yyyy-MM-dd HH:mm:ss")
                }
            };
            IsBusy = true;
            Records.Clear();
            _jt808NetService.WebSocketRequest(request, json =>
            {
                var records = ParseRecords(json);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    records.ForEach(Records.Add);
                });
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            });
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
