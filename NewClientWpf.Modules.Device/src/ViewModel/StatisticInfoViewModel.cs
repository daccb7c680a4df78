/*
 * Backs a statistics dialog that bundles one child view model per category: alarm, offline, ACC on
 * and off, arrears, disk, no recording, GPS invalid, video lost, lost and abnormal offline. Every
 * child except the abnormal-offline one receives the same device id list, and all of them share
 * one identity string. When the dialog loads, ShowAbnormalOffline is turned on only if the
 * application version is at or above a fixed threshold.
 */
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel.Statistics;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class StatisticInfoViewModel: BaseDialogViewModel
    {
        private readonly AppGlobalData _appGlobalData;
        private bool _showAbnormalOffline;
        /// <summary>
        /// Passed unchanged to every child view model built in the constructor.
        /// </summary>
        private string _identity = "Map.Vedio";
        public StatisticInfoViewModel(List<string> devIds)
        {
            _appGlobalData = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
            AlarmVm = new StatisticAlarmViewModel(devIds, _identity);
            OfflineVm = new StatisticOfflineViewModel(devIds, _identity);
            AccOffVm = new StatisticAccOffViewModel(devIds, _identity);
            AccOnVm = new StatisticAccOnViewModel(devIds, _identity);
            ArrearVm = new StatisticArrearViewModel(devIds, _identity);
            DiskVm = new StatisticDiskViewModel(devIds, _identity);
            GpsInvalidVm = new StatisticGpsInvalidViewModel(devIds, _identity);
            VideoLostVm = new StatisticVideoLostViewModel(devIds, _identity);
            LostVm = new StatisticLostViewModel(devIds, _identity);
            NotRecordVm = new StatisticNotRecordViewModel(devIds, _identity);
            // Unlike the other children, this one is built without the device id list.
            AbnormalOfflineVm = new StatisticAbnormalOfflineViewModel(_identity);
        }

        public StatisticAlarmViewModel AlarmVm { get; set; }
        public StatisticOfflineViewModel OfflineVm { get; set; }
        public StatisticAccOnViewModel AccOnVm { get; set; }
        public StatisticAccOffViewModel AccOffVm  { get; set; }
        public StatisticArrearViewModel ArrearVm { get; set; }
        public StatisticDiskViewModel DiskVm  { get; set; }
        public StatisticNotRecordViewModel NotRecordVm { get; set; }
        public StatisticGpsInvalidViewModel GpsInvalidVm { get; set; }
        public StatisticVideoLostViewModel VideoLostVm { get; set; }
        public StatisticLostViewModel LostVm { get; set; }
        public StatisticAbnormalOfflineViewModel AbnormalOfflineVm { get; set; }

        public bool ShowAbnormalOffline
        {
            get { return _showAbnormalOffline; }
            set
            {
                Set(()=>ShowAbnormalOffline,ref _showAbnormalOffline,value);
            }
        }

        public override void OnLoaded()
        {
            // Evaluated on load rather than in the constructor, so the flag stays false until
            // OnLoaded runs.
            ShowAbnormalOffline = _appGlobalData.AppVersion >= 8231215;
        }
    }
}
