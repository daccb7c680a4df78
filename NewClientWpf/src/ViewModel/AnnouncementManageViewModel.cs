/*
 * Drives an announcement list dialog in which the user filters by date range, type and status,
 * pages through results fetched with a websocket request, opens one announcement's details and
 * marks announcements as read. The constructor sets the defaults, and its assignment of
 * CurrentPageIndex starts the first search. DoSearch clears the list and sends the query.
 * ResponseHandler parses the JSON reply and passes every change to bound state through the UI
 * dispatcher, since the reply may arrive off the UI thread. DoConfirm sends read confirmations for
 * one or several ids and, on success, reruns DoSearch so the shown statuses refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using Prism.Commands;
using Prism.Events;
using System.Windows.Input;
using NewClientWpf.Infrastructure.Interfaces;
using System.Windows.Documents;
using Newtonsoft.Json.Linq;
using NewClientWpf.Model.JsonModel;
using System.Security.Cryptography.X509Certificates;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using Newtonsoft.Json;

namespace NewClientWpf.ViewModel
{
    [Export]
    public class AnnouncementManageViewModel : BaseDialogViewModel
    {
        #region Fields
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;

        #region Search Fields
        private DateTime _startTime;
        private DateTime _endTime;
        /// <summary>
        /// Type and status filters are int codes compared against the AnnouncementType and
        /// AnnouncementStatus constants.
        /// </summary>
        private int _announceType;
        private int _announceStatus;
        private int _announceValid;
        /// <summary>
        /// Filled from the server's data.total on each successful search.
        /// </summary>
        private int _totalCount;
        private int _pageSize;
        /// <summary>
        /// Page numbers start at 1; the setter only queries for values above zero.
        /// </summary>
        private int _currentPageIndex;
        #endregion
        #region Announcement Detail Fields
        bool _showAnnouncementDetail;
        string _announcementContent;
        string _announcementPublisher;
        string _announcementPublishTime;
        #endregion

        #endregion

        /// <summary>
        /// ctor
        /// </summary>
        [ImportingConstructor]
        public AnnouncementManageViewModel(IEventAggregator eventAggregator, IJt808NetService jt808NetService)
        {
            _eventAggregator = eventAggregator;
            _webNetService = jt808NetService;

            // The list starts by showing announcements of every type, but only unread ones.
            AnnounceType = AnnouncementType.All;
            AnnounceStatus = AnnouncementStatus.Unread;

            Announcements = new ObservableCollection<AnnouncementModel>();
            // EndTime is the midnight that starts tomorrow, and StartTime is one calendar month
            // before it, so the default range covers the past month including all of today.
            EndTime = DateTime.Now.AddDays(1).Date;
            StartTime = EndTime.AddMonths(-1);
            // Announcements, the service fields and PageSize must be set before CurrentPageIndex,
            // because that setter runs a search at once that clears the list and sends PageSize.
            PageSize = 30;
            CurrentPageIndex = 1;
            InitDataSource();
            InitCommand();
        }

        #region Properties

        #region Collections

        public ObservableCollection<AnnouncementModel> Announcements
        {
            get;
            set;
        }

        public List<KeyValueModel> AnnouncementTypeDataSource
        {
            get;
            private set;
        }

        public List<KeyValueModel> AnnouncementStatusDataSource
        {
            get;
            private set;
        }

        #endregion


        #region Properties

        public DateTime StartTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value); }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value); }
        }

        public int AnnounceType
        {
            get { return _announceType; }
            set { SetProperty(ref _announceType, value); }
        }

        public int AnnounceStatus
        {
            get { return _announceStatus; }
            set { SetProperty(ref _announceStatus, value); }
        }

        public int AnnounceValid
        {
            get { return _announceValid; }
            set { SetProperty(ref _announceValid, value); }
        }

        public int TotalCount
        {
            get { return _totalCount; }
            set { SetProperty(ref _totalCount, value); }
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { SetProperty(ref _pageSize, value); }
        }

        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            set
            {
                // SetProperty's result is not checked, so every positive assignment runs a search,
                // even one that repeats the current page; a zero or negative index is stored
                // without querying.
                SetProperty(ref _currentPageIndex, value);
                if (CurrentPageIndex > 0)
                {
                    OnSearch();
                }
            }
        }

        /// <summary>
        /// Switches the dialog between list and detail; OnViewAnnouncement sets it and OnBackToList
        /// clears it.
        /// </summary>
        public bool ShowAnnouncementDetail
        {
            get { return _showAnnouncementDetail; }
            set { SetProperty(ref _showAnnouncementDetail, value); }
        }

        public string AnnouncementContent
        {
            get { return _announcementContent; }
            set { SetProperty(ref _announcementContent, value); }
        }

        public string AnnouncementPublisher
        {
            get { return _announcementPublisher; }
            set { SetProperty(ref _announcementPublisher, value); }
        }

        public string AnnouncementPublishTime
        {
            get { return _announcementPublishTime; }
            set { SetProperty(ref _announcementPublishTime, value); }
        }

        #endregion

        #endregion

        #region ICommands

        public ICommand SearchCommand
        {
            get; private set;
        }

        public ICommand BackToListCommand
        {
            get; private set;
        }

        public ICommand BatchConfirmCommand
        {
            get; private set;
        }

        public ICommand ViewAnnouncementCommand
        {
            get; private set;
        }

        public ICommand SelectAllCommand
        {
            get; private set;
        }

        public ICommand UnselectAllCommand
        {
            get; private set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 初始化下拉数据源
        /// </summary>
        private void InitDataSource()
        {
            // Each Value is the int constant turned into a string, and each Name is the localized
            // label, with an "All" entry first.
            AnnouncementTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("All"), Value = AnnouncementType.All.ToString() },
                new KeyValueModel{ Name = ResourceHelper.FindKey("AnnouncementType1"), Value = AnnouncementType.SystemMessage.ToString()},
                new KeyValueModel{ Name = ResourceHelper.FindKey("AnnouncementType2"), Value = AnnouncementType.DynamicMessage.ToString()}
            };

            // The label key "AnnouncementStatus2" belongs to Unread and "AnnouncementStatus1" to
            // Read, matching GetAnnouncementStatusDesc.
            AnnouncementStatusDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("All"), Value = AnnouncementStatus.All.ToString()},
                new KeyValueModel{Name = ResourceHelper.FindKey("AnnouncementStatus2"), Value = AnnouncementStatus.Unread.ToString()},
                new KeyValueModel{Name = ResourceHelper.FindKey("AnnouncementStatus1"), Value =AnnouncementStatus.Read.ToString()}
            };
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            SearchCommand = new DelegateCommand(OnSearch);
            BackToListCommand = new DelegateCommand(OnBackToList);
            BatchConfirmCommand = new DelegateCommand(OnBatchConfirm);
            // The command parameter is the clicked row's AnnouncementModel.
            ViewAnnouncementCommand = new DelegateCommand<AnnouncementModel>(OnViewAnnouncement);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
        }

        /// <summary>
        /// 获取公告类型描述
        /// </summary>
        /// <param name="announceType"></param>
        /// <returns></returns>
        private string GetAnnouncementTypeDesc(int announceType)
        {
            // Any code other than the two message types, All included, yields an empty
            // description.
            string announceTypeDesc = string.Empty;
            if (announceType == AnnouncementType.SystemMessage)
            {
                announceTypeDesc = ResourceHelper.FindKey("AnnouncementType1");
            }
            else if (announceType == AnnouncementType.DynamicMessage)
            {
                announceTypeDesc = ResourceHelper.FindKey("AnnouncementType2");
            }
            return announceTypeDesc;
        }

        /// <summary>
        /// 获取公告状态描述
        /// </summary>
        /// <param name="announceStatus"></param>
        /// <returns></returns>
        private string GetAnnouncementStatusDesc(int announceStatus)
        {
            // Any status other than Unread or Read yields an empty description.
            string announceStatusDesc = string.Empty;
            if (announceStatus == AnnouncementStatus.Unread)
            {
                announceStatusDesc = ResourceHelper.FindKey("AnnouncementStatus2");
            }
            else if (announceStatus == AnnouncementStatus.Read)
            {
                announceStatusDesc = ResourceHelper.FindKey("AnnouncementStatus1");
            }
            return announceStatusDesc;
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // The message goes out as a ShowTipEvent carrying a TipWindowViewModel; how it appears
            // depends on whatever handles that event.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        #endregion

        #region Commands

        /// <summary>
        /// 批量确认公告
        /// </summary>
        private void OnBatchConfirm()
        {
            // With nothing checked, the user gets a tip and no request is sent.
            if (Announcements.Count(a => a.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("AnnouncementNotSelectTip"));
                return;
            }
            // All checked ids on the current page go in a single confirmation request.
            DoConfirm(Announcements.Where(a => a.IsChecked).Select(an => an.Id).ToList());
        }

        /// <summary>
        /// 查询公告
        /// </summary>
        private void OnSearch()
        {
            // Equal start and end times are rejected too. Page changes also pass through this
            // check, so an invalid range blocks paging as well.
            if (EndTime <= StartTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }
            DoSearch();
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        private void DoSearch()
        {
            // IsBusy is cleared by ResponseHandler or, on failure, by TimeoutCallback.
            IsBusy = true;
            // Old rows are removed before the request, so a failed query leaves the list empty
            // rather than stale.
            Announcements.Clear();
            // Dates are sent as local time in "yyyy-MM-dd HH:mm:ss" form. PageIndex is the 1-based
            // page and PageCount is the page size. Crc32 is computed from a new GUID, so each
            // request carries a different value.
            var req = new GetAnnouncementRequest
            {
                Cmd = "commonGetAnnouncement",
                StartDate = StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndDate = EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                AnnounceType = AnnounceType,
                AnnounceStatus = AnnounceStatus,
                PageIndex = CurrentPageIndex,
                PageCount = PageSize,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // Failure shows a tip and resets IsBusy on the UI thread through TimeoutCallback.
            _webNetService.WebSocketRequest(req, ResponseHandler, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { TimeoutCallback(); });
                ShowTip(ResourceHelper.FindKey("GetAnnouncementsFailedTip"));
            }, 30000u);
        }

        /// <summary>
        /// 查看公告详情
        /// </summary>
        private void OnViewAnnouncement(AnnouncementModel model)
        {
            // Without a row the command does nothing.
            if (model == null)
            {
                return;
            }
            AnnouncementContent = model.AnnouncementContent;
            AnnouncementPublishTime = model.PublishTime;
            AnnouncementPublisher = model.Publisher;
            ShowAnnouncementDetail = true;
            // Already-read announcements open without a request, while unread ones are confirmed.
            // On success that reruns the search, but the detail view stays open because its fields
            // hold their own copies of the text.
            if (model.AnnouncementStatus == AnnouncementStatus.Read)
            {
                return;
            }
            DoConfirm(new List<uint>
            {
                model.Id
            });
        }

        /// <summary>
        /// 执行确认
        /// </summary>
        /// <param name="announceIds"></param>
        private void DoConfirm(List<uint> announceIds)
        {
            // Ids are joined with ',' through JoinTogether into one field.
            var  req = new ConfirmAnnouncementRequest
            {
                Cmd = "commonAnnouncementConfirm",
                AnnouncementIds = announceIds.JoinTogether(','),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                HandleStatus = 1
            };
            _webNetService.WebSocketRequest(req, (p) =>
            {
                // A reply that deserializes to null or has a non-zero ErrorCode counts as a
                // failure.
                var rsp = JsonConvert.DeserializeObject<ResponseBaseModel>(p);
                if (rsp != null && rsp.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    // The refresh is dispatched because DoSearch touches IsBusy and the bound
                    // collection. It reuses the current filters and page, so with the Unread
                    // filter the confirmed rows drop out.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        DoSearch();
                    });
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("AnnouncementConfirmFailed"));
                }
            }, () =>
            {
                // On failure or timeout the user only sees a tip, and the list is not refreshed.
                ShowTip(ResourceHelper.FindKey("AnnouncementConfirmFailed"));
            }, 30000u);
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void OnSelectAll()
        {
            // Only the rows of the current page are affected, since Announcements holds a single
            // page.
            foreach (var item in Announcements)
            {
                item.IsChecked = true;
            }
        }

        /// <summary>
        /// 取消选择
        /// </summary>
        private void OnUnselectAll()
        {
            foreach (var item in Announcements)
            {
                item.IsChecked = false;
            }
        }

        /// <summary>
        /// 返回列表视图
        /// </summary>
        private void OnBackToList()
        {
            ShowAnnouncementDetail = false;
        }

        #endregion

        #region Callbacks
        /// <summary>
        /// load事件
        /// </summary>
        public override void OnLoaded()
        {
        }

        /// <summary>
        /// 获取公告返回
        /// </summary>
        /// <param name="jsonData"></param>
        private void ResponseHandler(string jsonData)
        {
            // Busy is cleared first, so the indicator ends whether parsing succeeds or throws.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
            try
            {
                JObject resObj = JsonConvert.DeserializeObject<JObject>(jsonData);
                // A status of 0 means success; any other value shows the failure tip.
                if (resObj.GetToken<int>("$.status") == 0)
                {
                    var totalCount = resObj.GetToken<int>("$.data.total");

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TotalCount = totalCount;
                    });

                    var announcements = resObj.GetToken<List<AnnouncementJsonModel>>("$.data.announcements");
                    // Without an announcements array, handling stops after TotalCount is updated,
                    // leaving the list empty.
                    if (announcements == null)
                    {
                        return;
                    }
                    // RecordId numbers rows from 1 within each page in server order, so the first
                    // row of page 2 is also 1.
                    uint i = 1;
                    announcements.ForEach((an) =>
                    {
                        var model = new AnnouncementModel
                        {
                            RecordId = i ++,
                            Id = an.AnnouncementId,
                            AnnouncementName = an.AnnouncementTitle,
                            AnnouncementContent = an.AnnouncementContent,
                            CreateTime = an.CreateTime,
                            PublishTime = an.PublishTime,
                            Publisher = an.Publisher,
                            AnnouncementStatus = an.Status,
                            AnnouncementStatusDesc = GetAnnouncementStatusDesc(an.Status),
                            AnnouncementTypeDesc = GetAnnouncementTypeDesc(an.AnnouncementType)
                        };

                        // Each row is queued to the UI thread separately, and the rows are queued
                        // in server order.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            Announcements.Add(model);
                        });
                    });
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("GetAnnouncementsFailedTip"));
                }
            }
            catch (Exception ex)
            {
                CommonHelper.Info(ex.Message);
                ShowTip(ResourceHelper.FindKey("GetAnnouncementsFailedTip"));
            }
        }

        /// <summary>
        /// 超时
        /// </summary>
        private void TimeoutCallback()
        {
            // Called through the dispatcher from DoSearch's failure callback.
            IsBusy = false;
        }

        #endregion
    }
}
