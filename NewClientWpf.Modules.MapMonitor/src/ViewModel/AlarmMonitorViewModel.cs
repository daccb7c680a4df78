using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    /// <summary>
    /// The vehicle alarm tab of the monitor panel. The alarm pushes of the services are handed to
    /// AlarmMonitorHelper (which lists, links and reminds), the alarms of devices that report in
    /// the server format start their alarm linkage here, and every AddVehicleAlarmEvent becomes a
    /// row, newest first, at most 1000.
    /// </summary>
    [Export]
    public class AlarmMonitorViewModel : ObservableBase
    {
        private const int MaxAlarmCount = 1000;
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public AlarmMonitorViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            AlarmDataSource = new ObservableCollection<VehicleAlarmViewModel>();
            ExportCommand = new DelegateCommand(OnExport);
            Subscribe();
        }

        public ObservableCollection<VehicleAlarmViewModel> AlarmDataSource { get; }

        public ICommand ExportCommand { get; }

        /// <summary>
        /// The pushes are handled on the UI thread, the thread of AlarmMonitorHelper's sweep timer,
        /// which shares the tracked alarms with the handlers.
        /// </summary>
        private void Subscribe()
        {
            var helper = AlarmMonitorHelper.Instance;
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Subscribe(OnAddVehicleAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p => helper.StopNoStateAlarmTimer(), ThreadOption.PublisherThread, true);
            _eventAggregator.GetEvent<DoIvmsAlarmsFromJsonPushEvent>().Subscribe(OnIvmsAlarms, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddAdasAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedAdasAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddDsmAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedDsmAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddBsdAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedBsdAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddKeywordAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedKeywordAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddGnssAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedGnssAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddFiercelyDrivingAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedFiercelyDrivingAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddWeightLimitAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedWeightAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddHeightLimitAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedHeightAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddVehicleMonitorAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedVehicleMonitorAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddFaceRecognitionAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedFaceAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddIllagalReportAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedIoAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddSuBiaoTpmsAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedSuBiaoTpmsAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddTpmsAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedTpmsAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddActiveSafeAlarmToMonitorListEvent>().Subscribe(helper.OnReceivedActiveSafeAlarm, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AddAttachmentNotifyToMonitorListEvent>().Subscribe(helper.OnReceivedAttachmentUploadCompleted, ThreadOption.UIThread, true);
        }

        private void OnAddVehicleAlarm(AddVehicleAlarmEventParam p)
        {
            if (p == null) return;
            _eventAggregator.GetEvent<PlayAlarmAnimationEvent>().Publish(string.Empty);
            AlarmDataSource.Insert(0, new VehicleAlarmViewModel
            {
                DevId = p.DevId,
                DevName = p.DevName,
                AlarmTime = p.AlarmTime.ToDateTime(),
                AlarmType = p.AlarmType,
                AlarmContent = p.AlarmContent,
                Location = p.Location,
                Lat_lng = p.Lat_lng,
                MediaUrl = p.url,
                AlarmGuid = p.AlarmGuid
            });
            if (AlarmDataSource.Count > MaxAlarmCount)
            {
                AlarmDataSource.RemoveAt(AlarmDataSource.Count - 1);
            }
        }

        /// <summary>
        /// Alarms of devices that report in the server format: each is listed under its text and
        /// starts the alarm linkage configured for its type.
        /// </summary>
        private void OnIvmsAlarms(List<AlarmDetailModel> alarms)
        {
            alarms?.ForEach(alarm =>
            {
                var device = DeviceManager.Instance.GetDevice(alarm.DevId);
                _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam
                {
                    AlarmGuid = alarm.AlarmGuid,
                    DevId = alarm.DevId,
                    DevName = device?.DevName ?? alarm.DevId,
                    AlarmTime = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    AlarmType = string.IsNullOrEmpty(alarm.Desc) ? ((int)alarm.AlarmType).GetIvmsAlarmTypeDesc() : alarm.Desc,
                    DevAlarmType = alarm.AlarmType,
                    IsStart = true,
                    Latitude = alarm.Latitude,
                    Longitude = alarm.Longitude,
                    Lat_lng = $"{alarm.Latitude:f6},{alarm.Longitude:f6}",
                    Location = CommonHelper.GetDefaultLocation(alarm.Latitude, alarm.Longitude)
                });
                AlarmLinkHelper.Instance.DoAlarmAction(alarm.DevId, alarm.AlarmType, alarm.AlarmTime);
            });
        }

        private void OnExport()
        {
            if (AlarmDataSource.Count == 0)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("NoDataToExport") });
                return;
            }
            var table = new DataTable(ResourceHelper.FindKey("Alarm"));
            table.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("GpsMonitorDevHeader")),
                new DataColumn(ResourceHelper.FindKey("AlarmTime")),
                new DataColumn(ResourceHelper.FindKey("AlarmType")),
                new DataColumn(ResourceHelper.FindKey("AlarmContent")),
                new DataColumn(ResourceHelper.FindKey("AlarmLocation"))
            });
            foreach (var alarm in AlarmDataSource)
            {
                table.Rows.Add(alarm.DevName, alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss"), alarm.AlarmType, alarm.AlarmContent, alarm.Location);
            }
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(new ExportModel { FileName = $"{table.TableName}_{DateTime.Now:yyyyMMddHHmmss}", Data = table });
        }
    }
}
