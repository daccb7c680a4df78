/*
 * A dialog view model that looks up driver face records on the platform, one page at a time,
 * through a web socket request service. It then sends a chosen record to the device named by
 * DevId. The FaceId and Certificate filters, the page index and the page size feed QueryByPager.
 * QueryByPager fills DriverInfoDataSource from the reply callback through the UI dispatcher. The
 * InitPage flag stops the page-index setter from firing a second query while a new search resets
 * the page. OnLoaded sets the title and runs the first search.
 */
using System;
using System.Collections.ObjectModel;
using Prism.Commands;
using NewClientWpf.Infrastructure.Interfaces;
using Prism.Events;
using CommonServiceLocator;
using System.Windows.Input;
using NewClientWpf.Model;
using Newtonsoft.Json;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System.Windows;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class SendDriverFaceInfoViewModel : NewClientWpf.Infrastructure.BaseDialogViewModel
    {
        private readonly IJt808NetService _webNetService;
        private readonly IEventAggregator _eventAggregator;
        private int _currentPageIndex;
        private int _totalCount;
        private int _recordPerPage;
        private string _faceId;
        private string _certificate;
        /// <summary>
        /// While true, the next CurrentPageIndex assignment only stores the value and does not
        /// query. The setter clears the flag after every assignment.
        /// </summary>
        private bool InitPage = true;
        public SendDriverFaceInfoViewModel()
        {
            // Both services come from the global service locator, so the container must be set up
            // before this dialog is built.
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Page size used by ChangePageTo; OnSearch's query uses QueryByPager's own default of
            // 50.
            RecordPerPage = 50;
            DriverInfoDataSource = new ObservableCollection<Model.DriverInfoLibraryResultModel>();
            InitCommand();
        }
        public ObservableCollection<DriverInfoLibraryResultModel> DriverInfoDataSource { get; set; }

        public ICommand SendCommand { get; private set; }

        public ICommand SearchCommand { get; private set; }

        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            set
            {
                Set(() => CurrentPageIndex, ref _currentPageIndex, value);
                // Any page change after the first, such as one from the pager control, reloads
                // that page. For example, with InitPage false, setting 3 queries page 3 with
                // RecordPerPage rows.
                if (!InitPage)
                {
                    ChangePageTo(value);
                }
                InitPage = false;
            }
        }
        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }
        public int RecordPerPage
        {
            get { return _recordPerPage; }
            set { Set(() => RecordPerPage, ref _recordPerPage, value); }
        }

        public string FaceId
        {
            get { return _faceId; }
            set { Set(() => FaceId, ref _faceId, value); }
        }
        public string Certificate
        {
            get { return _certificate; }
            set { Set(() => Certificate, ref _certificate, value); }
        }

        /// <summary>
        /// Target device id; OnLoaded uses it to look up the title and OnSend puts it in each send
        /// request.
        /// </summary>
        public string DevId { get; set; }
        private void InitCommand()
        {
            SearchCommand = new DelegateCommand(OnSearch);
            SendCommand = new DelegateCommand<DriverInfoLibraryResultModel>(OnSend);
        }

        private void ShowBusyLoading(bool show)
        {
            // Sets IsBusy through the UI dispatcher so it can be called from inside the request
            // callbacks.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new Infrastructure.TipWindowViewModel()
            {
                Message = message
            });
        }
        private void ChangePageTo(int index)
        {
            // Pages are numbered from 1, so zero or negative indexes are ignored.
            if (index <= 0)
            {
                return;
            }
            QueryByPager(index, RecordPerPage);
        }
        private void QueryByPager(int index = 1, int recordPerPage = 50)
        {
            ShowBusyLoading(true);
            // The list is emptied before the request goes out, so a failed query leaves it empty.
            DriverInfoDataSource.Clear();
            var request = new QueryDriverInfoLibraryModel()
            {
                Cmd = "queryDriverInfoLibraryFromPlatform",
                Certificate = Certificate?.Trim(),
                FaceId = FaceId?.Trim(),
                Page = index,
                Count = recordPerPage
            };
            // The first callback handles the reply text and the second handles a failed request;
            // both hide the busy indicator.
            _webNetService.WebSocketRequest(request, (data) =>
            {
                ShowBusyLoading(false);
                var rlt = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(data);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // If the reply deserializes to null, the total shows as 0 and no rows are
                    // added.
                    TotalCount = rlt?.Total ?? 0;
                });
                rlt?.Data?.ForEach(item =>
                {
                    string faceSourceDes = string.Empty;
                    // FaceSource 0 maps to the local-picture label and 1 to the third-party label;
                    // any other value leaves the description empty.
                    if (item.FaceSource == 0)
                    {
                        faceSourceDes = ResourceHelper.FindKey("DriverIdentity_LocaPicture");
                    }
                    else if (item.FaceSource == 1)
                    {
                        faceSourceDes = ResourceHelper.FindKey("DriverIdentity_ThirdPartyPictures");
                    }
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Each row is added on the UI thread. An empty-string HTTP URL is replaced
                        // by the FTP URL, but a null one is kept.
                        DriverInfoDataSource.Add(
                            new DriverInfoLibraryResultModel()
                            {
                                Certificate = item.certificate,
                                FaceId = item.faceId,
                                FaceSource = item.FaceSource,
                                FaceSourceDes = faceSourceDes,
                                FaceFtpUrl = item.FaceFtpUrl,
                                FaceHttpUrl = (item.FaceHttpUrl == "" ? item.FaceFtpUrl : item.FaceHttpUrl),
                                DriverName = item.Name
                            });
                    });
                });
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure"));
            });
        }
        private void OnSearch()
        {
            // Resets to page 1 without triggering the setter's query, then runs a single query
            // with the default page 1 and count 50.
            IsBusy = true;
            InitPage = true;
            CurrentPageIndex = 1;
            QueryByPager();
        }
        private void OnSend(DriverInfoLibraryResultModel model)
        {
            if (model.IsNull())
            {
                return;
            }
            // A record is sent only when it has both a face HTTP URL and a certificate; otherwise
            // a localized tip explains which is missing.
            if (string.IsNullOrEmpty(model.FaceHttpUrl))
            {
                ShowTip(ResourceHelper.FindKey("SendDriverFaceLibNoFace"));
                return;
            }
            if (string.IsNullOrEmpty(model.Certificate))
            {
                ShowTip(ResourceHelper.FindKey("SendDriverFaceLibCertificateEmpty"));
                return;
            }
            // The Crc32 field is computed from a new GUID string, so it differs on every send.
            var request = new CyroBexSendDriverInfoRequest()
            {
                Cmd = "nchuanSendDriverInfoLibrary",
                DevId = DevId,
                FaceHttpUrl = model.FaceHttpUrl,
                Certificate = model.Certificate,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _webNetService.WebSocketRequest(request, (p) =>
            {
                var response = JsonHelper.DeserializeJsonToObject<Infrastructure.ResponseBaseModel>(p);
                // ErrorCode 0 means success; any other code, or a failed request, shows the
                // send-failure tip. No busy indicator is shown during a send.
                if (response.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                }
            },
            () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
            });
        }

        public override void OnLoaded()
        {
            var deveice = DeviceManager.Instance.GetDevice(DevId);
            // When the device is found, the title becomes its name, an underscore and the
            // localized header; otherwise the title is left as is.
            if(deveice != null)
            {
                Title = deveice.DevName + "_" + ResourceHelper.FindKey("MenuSendDriverFaceInfoHeader");
            }
            // The initial load runs the same search as the search command, using whatever filters
            // are set.
            OnSearch();
        }
    }
}
