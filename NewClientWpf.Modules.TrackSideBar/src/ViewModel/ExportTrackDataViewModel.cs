/*
 * Dialog view model that exports the track points falling inside a chosen time range, optionally
 * after resolving detailed addresses for them. On confirm it filters CurrentData.TrackPoints and,
 * if addresses are wanted, sends one request per unresolved point to PositionManager. It counts
 * the matching UpdateVehicleLocationEvent replies to drive ExportProgress. Once everything is
 * resolved, or nothing needs resolving, it closes the window and publishes ExportTrackDataEvent
 * with the filtered points. CurrentData must be set before confirming, and the event subscription
 * made in the constructor is removed in OnUnloaded.
 */
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Data;
using NewClientWpf.Apis;
using NetworkCommonLib;

namespace NewClientWpf.Modules.TrackSideBar.ViewModel
{
    public class ExportTrackDataViewModel: BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Points selected by the last confirm; this same list is later published as TrackPoints,
        /// so resolved addresses show up on the published objects.
        /// </summary>
        private List<TrackModel> _exportDatas;
        private bool _ShowGetAddress = true;

        public List<KeyValueModel> ExportTypeData
        {
            get;
            set;
        }

        public KeyValueModel SelectExportType
        {
            get;
            set;
        }

        /// <summary>
        /// Maps each AddrRequestId to the first point that used it, and its Count is the progress
        /// total. Reads and writes after the fill happen under lock(this).
        /// </summary>
        private readonly Dictionary<long, TrackModel> _detailAddrRequestCache = new Dictionary<long, TrackModel>();

        public ExportTrackDataViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            Title = ResourceHelper.FindKey("ExportTrackPointsTitle");

            Subscribe();

            InitCommand();

            ExportTypeData = new List<KeyValueModel>();
            ExportTypeData.Add(new KeyValueModel() { Name = "Excel", Value = "1" });
            ExportTypeData.Add(new KeyValueModel() { Name = "File", Value = "2" });
            // OnConfirm only acts when this first entry, Excel, is selected; choosing File makes
            // confirm do nothing.
            SelectExportType = ExportTypeData[0];

            // The setting is compared as the string "1", so any other value leaves ShowGetAddress
            // true.
            if (ConfigHelper.GetAppConfig(ConfigHelper.UseClientAddressrResolution) == 1.ToString())
            {
                this.ShowGetAddress = false;
            }
        }
		
		public bool ShowGetAddress
        {
            get { return _ShowGetAddress; }
            set { Set(() => ShowGetAddress, ref _ShowGetAddress, value); }
        }		

        public ExportTrackDataParam CurrentData
        {
            get;
            set;
        }


        #region 监听进度

        public double ExportProgress
        {
            get
            {
                return _exportProgress;
            }
            set
            {
                Set(() => ExportProgress, ref _exportProgress, value);
            }
        }
        private double _exportProgress;



        public bool GetDetailAddr
        {
            get
            {
                return _getDetailAddr;
            }
            set
            {
                Set(() => GetDetailAddr, ref _getDetailAddr, value);
            }
        }
        private bool _getDetailAddr;

        /// <summary>
        /// 发送获取、监听进度逻辑
        /// </summary>
        private void SendGetDetailAddrRequests()
        {
            // These resets happen on the calling thread before the background task fills the
            // cache, so late replies from an earlier run find no key and are ignored.
            _detailAddrRequestCache.Clear();
            _nCompleted = 0;
            ExportProgress = 0;

            Task.Run(() =>
            {
                var requests = new List<PositionParam>();
                var sources = new List<AddrDetailBaseModel>();
                _exportDatas.ForEach(p =>
                {
                    // Points that already have an address or are GPS drift get no request and are
                    // not counted in the progress total.
                    if (p.HasGetDetailAddr || p.IsDriftGps) return;
                    var id = p.AddrRequestId;
                    // When several points share one id, only the first is kept, so the total is
                    // the number of distinct ids, while each point still gets its own request.
                    if (!_detailAddrRequestCache.ContainsKey(id))
                    {
                        _detailAddrRequestCache.Add(id, p);
                    }

                    requests.Add(new PositionParam()
                    {
                        DevId = p.DevId,
                        Id = id,
                        Latitude = p.Latitude,
                        Longitude = p.Longitude,
                    });
                    sources.Add(p);
                });

                // When requests were queued, completion is left to OnUpdateExportProgress; the
                // early return stops the export from being published twice.
                if (requests.Any())
                {
                    PositionManager.Instance.AddInstantRequests(requests, sources);
                    return;
                }

                // Progress is set to 100 on the UI thread, while the export itself is published
                // from this background thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ExportProgress = 100;
                });

                AfterGetDetailAddrCompleted();
            });
        }

        #endregion

        public DelegateCommand ConfirmCommand
        {
            get;
            private set;
        }

        public ICommand CancelCommand
        {
            get;
            private set;
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm, () =>
            {
                // Confirm is enabled only while progress is still zero, so a second export cannot
                // start while one is under way or after it has finished.
                return Math.Abs(ExportProgress) < 0.0001;
            });

            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message,
            });
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>()
                .Subscribe(OnUpdateExportProgress);
        }

        private void OnUpdateExportProgress(VehicleAddrJsonModel playload)
        {
            if (playload == null) return;

            // Replies may come from other threads, so the count and the completion check are
            // serialized here.
            lock (this)
            {
                if (_detailAddrRequestCache.ContainsKey(playload.Id))
                {
                    _nCompleted++;
                    var totalCount = _detailAddrRequestCache.Count;
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        _detailAddrRequestCache[playload.Id].HasGetDetailAddr = true;
                        // Example: 3 of 12 distinct ids answered gives 3 * 100.0 / 12 = 25.
                        ExportProgress = (_nCompleted * 100.0) / totalCount;
                        ProgressTip = $"{_nCompleted}/{totalCount}";
                        ConfirmCommand.RaiseCanExecuteChanged();
                    });

                    // The publish runs on the reply's thread, outside the UI dispatch, once the
                    // last distinct id has answered.
                    if (_nCompleted > 0 && _nCompleted == totalCount)
                    {
                        AfterGetDetailAddrCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// Le processus a égalé la fin, plus la poursuite de la publication de l'affaire
        /// </summary>
        private void AfterGetDetailAddrCompleted()
        {
            // The close-window event is published before ExportTrackDataEvent, so the dialog is
            // asked to close first.
            CancelCommand.Execute(null);
            _eventAggregator.GetEvent<ExportTrackDataEvent>().Publish(new ExportTrackDataParam()
            {
                StartTime = CurrentData.StartTime,
                EndTime = CurrentData.EndTime,
                TrackPoints = _exportDatas,
            });
        }

        public string ProgressTip
        {
            get
            {
                return _progressTip;
            }
            set
            {
                Set(() => ProgressTip, ref _progressTip, value);
            }
        }
        private string _progressTip;
        private volatile int _nCompleted;

        private void OnConfirm()
        {
            // The check compares references, so it relies on SelectExportType holding one of the
            // list's own instances.
            if (SelectExportType == ExportTypeData[0])
            {
                if (CurrentData.EndTime <= CurrentData.StartTime)
                {
                    ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                    return;
                }

                _exportDatas?.Clear();
                // The start bound is inclusive and the end bound is exclusive, so a point stamped
                // exactly at EndTime is left out.
                _exportDatas = CurrentData.TrackPoints.Where(p => p.GpsTime >= CurrentData.StartTime
                                                                   && p.GpsTime < CurrentData.EndTime).ToList();

                if (!_exportDatas.Any())
                {
                    ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                    return;
                }

                if (GetDetailAddr)
                {
                    // If every point already has an address or is drift, no requests would be
                    // sent, so the export is published at once.
                    if (_exportDatas.Count(t => !t.HasGetDetailAddr && !t.IsDriftGps) == 0)
                    {
                        ExportProgress = 100;
                        AfterGetDetailAddrCompleted();
                        return;
                    }
                    SendGetDetailAddrRequests();
                }
                else
                {
                    // Without address lookup the export is published directly, and setting 100
                    // leaves confirm disabled once its state is requeried.
                    ExportProgress = 100;
                    AfterGetDetailAddrCompleted();
                }
            }
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseExportTrackDataWindowEvent>().Publish(string.Empty);
        }

        public override void OnLoaded()
        {
        }

        public override void OnUnloaded()
        {
            // Removing the handler stops replies from updating this dialog after it unloads.
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>().Unsubscribe(OnUpdateExportProgress);
        }
    }
}
