using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using static NewClientWpf.Apis.MediaNetLIB;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    /// <summary>
    /// The FTP download jobs that the storage server runs for one JT/T 1078 device (the FTP task
    /// dialog of the record side bar): the jobs of a time range, a page at a time, and for each job
    /// pause, continue, cancel, run and delete. Every request answers through its own download
    /// callback; a control or a delete reloads the page when its reply comes.
    /// </summary>
    public class SetFtpTaskConfigViewModel : ObservableBase
    {
        private const byte RequestVersion = 1;

        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaNetService _mediaService;

        /// <summary>
        /// The callbacks handed to the media library stay referenced while it may call them.
        /// </summary>
        private readonly List<NetApi.FUNDownDataCB> _callbacks = new List<NetApi.FUNDownDataCB>();

        public SetFtpTaskConfigViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _mediaService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            _beginTime = DateTime.Today;
            _endTime = DateTime.Today.AddDays(1).AddSeconds(-1);
            Tasks = new ObservableCollection<FtpTaskModel>();

            SelDevCommand = new DelegateCommand(OnShowDeviceDialog);
            SearchCommand = new DelegateCommand(() => Query(1));
            PauseCommand = new DelegateCommand<FtpTaskModel>(t => Control(t, ftpControlCode.Plause));
            ContinueCommand = new DelegateCommand<FtpTaskModel>(t => Control(t, ftpControlCode.Contiune));
            CancelCommand = new DelegateCommand<FtpTaskModel>(t => Control(t, ftpControlCode.Cancel));
            RunCommand = new DelegateCommand<FtpTaskModel>(t => Control(t, ftpControlCode.Run));
            DeleteCommand = new DelegateCommand<FtpTaskModel>(Delete);
        }

        public DelegateCommand SelDevCommand { get; private set; }
        public DelegateCommand SearchCommand { get; private set; }
        public DelegateCommand<FtpTaskModel> PauseCommand { get; private set; }
        public DelegateCommand<FtpTaskModel> ContinueCommand { get; private set; }
        public DelegateCommand<FtpTaskModel> CancelCommand { get; private set; }
        public DelegateCommand<FtpTaskModel> RunCommand { get; private set; }
        public DelegateCommand<FtpTaskModel> DeleteCommand { get; private set; }

        public ObservableCollection<FtpTaskModel> Tasks { get; private set; }

        private string _devIDNO;
        public string DevIDNO
        {
            get { return _devIDNO; }
            set { Set(() => DevIDNO, ref _devIDNO, value); }
        }

        private string _devLicensePlate;
        public string DevLicensePlate
        {
            get { return _devLicensePlate; }
            set { Set(() => DevLicensePlate, ref _devLicensePlate, value); }
        }

        private DateTime _beginTime;
        public DateTime BeginTime
        {
            get { return _beginTime; }
            set { Set(() => BeginTime, ref _beginTime, value); }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        public int PageSize { get; } = 20;

        private int _totalCount;
        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        private int _pageIndex = 1;
        /// <summary>One-based page of the pager; moving to another page loads it.</summary>
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                if (Set(() => PageIndex, ref _pageIndex, value))
                {
                    Query(value);
                }
            }
        }

        private void OnShowDeviceDialog()
        {
            CommonHelper.IsOnwerMap = false;
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = false,
                ShowChannels = false,
                DefSelectDev = DevIDNO,
                Callback = nodes =>
                {
                    var node = nodes?.FirstOrDefault();
                    if (node == null)
                    {
                        return;
                    }
                    DevIDNO = node.NodeId;
                    DevLicensePlate = node.NodeName;
                    Query(1);
                }
            });
        }

        /// <summary>
        /// Asks the storage server for one page of the device's jobs in the time range.
        /// </summary>
        public void Query(int pageIndex)
        {
            if (string.IsNullOrEmpty(DevIDNO))
            {
                ShowTip(ResourceHelper.FindKey("Ftp_UnselectedTerminal"));
                return;
            }
            if (BeginTime > EndTime)
            {
                ShowTip(ResourceHelper.FindKey("RecordLTimeError"));
                return;
            }
            _pageIndex = pageIndex;
            RaisePropertyChanged(() => PageIndex);

            var request = BuildQueryRequest(DevIDNO, BeginTime, EndTime, pageIndex, PageSize);
            int handle = 0;
            _mediaService.SFMCGetFtpTask1078(ref request, (uint)Marshal.SizeOf(request), IntPtr.Zero, Keep(OnQueryReply), ref handle);
        }

        /// <summary>
        /// The query of one device's jobs: every channel, no alarm filter, the page counted from 0.
        /// </summary>
        public static JT_FTP_DOWNLOAD_JOB_QUERY_REQ BuildQueryRequest(string devIdno, DateTime begin, DateTime end, int pageIndex, int pageSize)
        {
            return new JT_FTP_DOWNLOAD_JOB_QUERY_REQ
            {
                ucVersion = RequestVersion,
                stStartTime = SYSTEMTIME.GetSYSTEMTIME(begin),
                stEndTime = SYSTEMTIME.GetSYSTEMTIME(end),
                lluAlarm = 0,
                uChannels = -1,
                uPageIndex = pageIndex - 1,
                ucPageSize = (byte)pageSize,
                nDeviceCount = 1,
                Devices = new JT_FTP_DOWNLOAD_JOB_QUERY_DEVINFO { szDevIDNO = devIdno }
            };
        }

        /// <summary>
        /// Reads a query reply: the header, then ucJobRecordCount job items laid end to end from
        /// the first item. A reply with an error holds no jobs.
        /// </summary>
        public static List<FtpTaskModel> ReadQueryReply(IntPtr data, out int total)
        {
            var reply = (JT_FTP_DOWNLOAD_JOB_QUERY_RESP)Marshal.PtrToStructure(data, typeof(JT_FTP_DOWNLOAD_JOB_QUERY_RESP));
            var tasks = new List<FtpTaskModel>();
            if (reply.ucError != 0)
            {
                total = 0;
                return tasks;
            }
            total = reply.uTotal;
            int first = Marshal.OffsetOf(typeof(JT_FTP_DOWNLOAD_JOB_QUERY_RESP), "Items").ToInt32();
            int size = Marshal.SizeOf(typeof(JT_FTP_DOWNLOAD_JOB_ITEM));
            for (int i = 0; i < reply.ucJobRecordCount; i++)
            {
                var item = (JT_FTP_DOWNLOAD_JOB_ITEM)Marshal.PtrToStructure(IntPtr.Add(data, first + i * size), typeof(JT_FTP_DOWNLOAD_JOB_ITEM));
                tasks.Add(FtpTaskModel.FromItem(item));
            }
            return tasks;
        }

        private void OnQueryReply(int type, IntPtr data, IntPtr user)
        {
            var tasks = ReadQueryReply(data, out int total);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Tasks.Clear();
                foreach (var task in tasks)
                {
                    Tasks.Add(task);
                }
                TotalCount = total;
            });
        }

        /// <summary>
        /// Sends a control of one job; once sent, the job shows the state the control leads to
        /// until the reply reloads the page.
        /// </summary>
        private void Control(FtpTaskModel task, ftpControlCode code)
        {
            if (task == null)
            {
                return;
            }
            var request = new JT_FTP_DOWNLOAD_JOB_CONTROL_REQ
            {
                ucVersion = RequestVersion,
                ucControlCode = (byte)code,
                nIDCount = 1,
                uIDs = new[] { (int)task.ID }
            };
            int handle = 0;
            if (_mediaService.SFMCUpdataFtpTask1078(ref request, (uint)Marshal.SizeOf(request), IntPtr.Zero, Keep(OnControlReply), ref handle)
                == (int)MEDIA_NET_ERROR.MEDIA_NET_ERR_SUCCESS)
            {
                task.State = PendingState(code);
            }
        }

        /// <summary>The state a job is in while a control of it runs.</summary>
        public static FtpDownState PendingState(ftpControlCode code)
        {
            switch (code)
            {
                case ftpControlCode.Plause:
                    return FtpDownState.Pauseing;
                case ftpControlCode.Contiune:
                    return FtpDownState.Continueing;
                case ftpControlCode.Cancel:
                    return FtpDownState.Canceling;
                default:
                    return FtpDownState.StratIng;
            }
        }

        private void OnControlReply(int type, IntPtr data, IntPtr user)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Query(PageIndex));
        }

        private void Delete(FtpTaskModel task)
        {
            if (task == null)
            {
                return;
            }
            var request = new JT_FTP_DOWNLOAD_JOB_DEL_REQ
            {
                ucVersion = RequestVersion,
                nIDCount = 1,
                uIDs = new[] { (int)task.ID }
            };
            int handle = 0;
            _mediaService.SFMCDelFtpTask1078(ref request, (uint)Marshal.SizeOf(request), IntPtr.Zero, Keep(OnDeleteReply), ref handle);
        }

        private void OnDeleteReply(int type, IntPtr data, IntPtr user)
        {
            var reply = (JT_FTP_DOWNLOAD_JOB_DEL_RESP)Marshal.PtrToStructure(data, typeof(JT_FTP_DOWNLOAD_JOB_DEL_RESP));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (reply.ucError == 0)
                {
                    ShowTip(ResourceHelper.FindKey("Ftp_DeleteSuccess"));
                    Query(PageIndex);
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Ftp_DeleteFail"));
                }
            });
        }

        private NetApi.FUNDownDataCB Keep(NetApi.FUNDownDataCB callback)
        {
            _callbacks.Add(callback);
            return callback;
        }

        private void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = msg });
        }
    }
}
