/*
 * Backs a dialog for managing the keyword library on one device: it loads the local keyword
 * library into KeyWordsLib and queries the device identified by _devId for its current keywords
 * into KeyWords. From there the user can push checked library entries to chosen devices, delete
 * checked device entries, or wipe the device's list. Each device operation builds a request object
 * with a Cmd string and a per-request Crc32 value, then sends it through
 * IJt808NetService.WebSocketRequest with a success and a failure callback. Those callbacks may
 * arrive off the UI thread, so list changes and the IsBusy flag are marshalled through
 * DispatcherHelper.CheckBeginInvokeOnUI, and result tips are shown by publishing a ShowTipEvent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Takes the target device id at construction and creates its commands once; OnLoaded must run
    /// before either list holds anything.
    /// </summary>
    public class KeyWordManageViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// Id of the device whose keywords are queried, deleted or cleared; added target NodeIds
        /// are compared against it to decide whether KeyWords should reflect an add.
        /// </summary>
        private readonly string _devId = string.Empty;

        public KeyWordManageViewModel(string devId)
        {
            // Services are resolved from the global ServiceLocator, so they must be registered
            // before this view model is created.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            KeyWords = new ObservableCollection<KeyWordModel>();
            KeyWordsLib = new ObservableCollection<KeyWordModel>();
            _devId = devId;
            // Default busy text; OnSearch and the send operations overwrite it before each
            // request.
            LoadingTip = ResourceHelper.FindKey("BusySearching");

            Title = ResourceHelper.FindKey("KeywordLibManageMenu");
            InitCommand();
        }

        
        public ICommand SearchCommand { get; private set; }
        public ICommand AddCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand UnselectAllCommand { get; private set; }

        /// <summary>
        /// Keywords reported by device _devId; rebuilt from scratch by OnSearch and patched in
        /// place after a successful add, delete or clear.
        /// </summary>
        public ObservableCollection<KeyWordModel> KeyWords { get; private set; }

        /// <summary>
        /// Local keyword library filled by OnLoaded; its IsChecked flags choose what OnAdd sends.
        /// </summary>
        public ObservableCollection<KeyWordModel> KeyWordsLib { get; private set; }

        private string _loadingTip;

        public string LoadingTip
        {
            get => (_loadingTip);
            set => SetProperty(ref _loadingTip, value);
        }

        private void InitCommand()
        {
            SelectAllCommand = new DelegateCommand(OnSelectAll);

            UnselectAllCommand = new DelegateCommand(OnUnselectAll);

            SearchCommand = new DelegateCommand(OnSearch);

            AddCommand = new DelegateCommand(OnAdd);

            DeleteCommand = new DelegateCommand(OnDelete);

            ClearCommand = new DelegateCommand(OnClear);
        }

        /// <summary>
        /// Checks every library entry only; KeyWords is not touched, so this affects just what
        /// OnAdd will send.
        /// </summary>
        private void OnSelectAll()
        {
            foreach (KeyWordModel model in KeyWordsLib)
            {
                model.IsChecked = true;
            }
        }

        private void OnUnselectAll()
        {
           foreach (KeyWordModel model in KeyWordsLib)
            {
                model.IsChecked = false;
            }
        }

        #region 发送命令

        /// <summary>
        /// 清空指定终端的关键词库
        /// 成功后清空本地列表
        /// </summary>
        /// <param name="devId"></param>
        private void DoClearKeywordsOnDevice(string devId)
        {
            // The busy text is queued on the UI thread before busy is shown, so the overlay
            // appears with the sending message.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = ResourceHelper.FindKey("Sending"); });
            ShowBusyLoading(true);
            // Crc32 is computed from a freshly generated GUID, so each request carries a new
            // value.
            var req = new ClearDevKeyWordsRequest()
            {
                Cmd = "keywordLibraryManagerClean",
                DevIds = devId,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // The local list is emptied only after the response reports ErrorCode 0; a null or
            // non-zero response, and the failure callback, leave KeyWords as it was and show
            // OperateFail.
            _jt808NetService.WebSocketRequest(req, (string p) =>
            {
                ShowBusyLoading(false);
                var dynOB = JsonConvert.DeserializeObject<ResponseBaseModel>(p);
                if (dynOB != null && dynOB.ErrorCode == 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        KeyWords.Clear();
                    });
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, 30000);
        }

        /// <summary>
        /// 添加指定关键字到终端
        /// 成功后更新本地的关键词列表
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="keywords"></param>
        private void DoAddKeywordsToDev(List<DeviceNode> devices, List<KeyWordModel> keywords)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = ResourceHelper.FindKey("Sending"); });
            // All selected devices are addressed in one request: their NodeIds are combined by
            // JoinTogether with ',', and each checked library entry is mapped to a KeyWordItem
            // carrying its Id, alarm type and level, text and TTS text.
            ShowBusyLoading(true);
            /* 和终端交互，交互格式如下：
            {
                "cmd":"keywordLibraryManagerAdd",
                "devIds":"11112222333",
                "keywords":[
                    {
                        "id":0,
                        "alarmType":0,
                        "alarmLevel":0,
                        "keyword":"qwe",
                        "ttsText":"test"
                    },
                    {
                        "id":4,
                        "alarmType":0,
                        "alarmLevel":0,
                        "keyword":"rty"
                    }
                ]
            }
            */
            var req = new AddDevKeyWordsRequest()
            {
                Cmd = "keywordLibraryManagerAdd",
                DevIds = devices.Select(d => d.NodeId).ToList().JoinTogether(','),
                KeyWords = keywords.Select(k => new KeyWordItem()
                {
                    Id = k.Id,
                    AlarmType = k.AlarmType,
                    Keyword = k.Content,
                    AlarmLevel = k.AlarmLevel,
                    TtsText = k.TtsText
                }).ToList(),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _jt808NetService.WebSocketRequest(req, (string p) =>
            {
                ShowBusyLoading(false);
                var dynOB = JsonConvert.DeserializeObject<ResponseBaseModel>(p);
                if (dynOB != null && dynOB.ErrorCode == 0)
                {
                    // KeyWords mirrors only _devId, so the local list is updated only when that
                    // device was among the targets; for other targets just the success tip is
                    // shown.
                    if (devices.Any(d => Convert.ToString(d.NodeId) == _devId))
                    foreach (KeyWordModel kw in keywords)
                    {
                        // Entries are matched by Id: for an existing entry MemberClone is called
                        // on the library item with that entry as argument, otherwise the library
                        // item object itself is added, so the same instance then sits in both
                        // KeyWordsLib and KeyWords.
                        KeyWordModel target = KeyWords.FirstOrDefault(k => k.Id.Equals(kw.Id));
                        if (target != null)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                // Unchecking happens only here, so on failure the library
                                // selection stays and the same set can be sent again.
                                kw.IsChecked = false;
                                kw.MemberClone(target);
                            });
                        }
                        else
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                kw.IsChecked = false;
                                KeyWords.Add(kw);
                            });
                        }
                    }
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, 30000);
        }

        #endregion

        #region 事件通知
        /// <summary>
        /// Marshals IsBusy to the UI thread because it is called from WebSocketRequest callbacks.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }

        /// <summary>
        /// Tips are not shown directly; whichever subscriber handles ShowTipEvent displays the
        /// message.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message,
            });
        }
        #endregion


        /// <summary>
        /// IsBusy is set directly here and is cleared when OnSearch's response or failure arrives.
        /// Calling OnSearch inside the LoadKeywords callback starts the device query only after the
        /// library has loaded, with the library rows already queued on the UI thread.
        /// </summary>
        public override void OnLoaded()
        {
            IsBusy = true;
            KeywordLibManager.Instance.LoadKeywords(() =>
            {
                KeywordLibManager.Instance.Keywords.ToList().ForEach(kw =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        KeyWordsLib.Add(new KeyWordModel
                        {
                            Id = kw.Id,
                            AlarmLevel = kw.AlarmLevel,
                            AlarmType = kw.AlarmType,
                            AlarmTypeDesc = kw.AlarmName,
                            TtsText = kw.TtsText,
                            Content = kw.Keyword,
                        });
                    });
                });

                //加载终端的关键词：
                OnSearch();
            });
        }
        /// <summary>
        /// Clears KeyWords and re-queries _devId. The response is read as a raw JObject: status 0
        /// means success, and a missing data.keywords array ends the search with an empty list
        /// after the success tip.
        /// </summary>
        private void OnSearch()
        {
            ShowBusyLoading(true);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                LoadingTip = ResourceHelper.FindKey("BusySearching");
                KeyWords.Clear();
            });
            var req = new QueryDevKeyWordsRequest
            {
                Cmd = "keywordLibraryManagerQuery",
                DevIds = _devId,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _jt808NetService.WebSocketRequest(req, (string p) =>
            {
                ShowBusyLoading(false);
                JObject jsonData = JsonConvert.DeserializeObject<JObject>(p);
                if (jsonData.GetToken<int>("$.status") == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                    JArray ary = jsonData.GetToken<JArray>("$.data.keywords");
                    if (ary == null) return;

                    ary.ToList().ForEach(k =>
                    {

                        KeyWordModel kw = new KeyWordModel
                        {
                            Id = k.GetToken<uint>("$.id"),
                            AlarmType = k.GetToken<int>("$.alarmType"),
                            AlarmLevel = k.GetToken<int>("$.alarmLevel"),
                            Content = k.GetToken<string>("$.keyword"),
                            TtsText = k.GetToken<string>("$.ttsText")
                        };
                        // The alarm description starts as the manager's name for the alarm type
                        // and is replaced by the library entry with the same Id when one exists;
                        // for example a device keyword with id 4 that is also in KeyWordsLib takes
                        // that entry's AlarmTypeDesc.
                        kw.AlarmTypeDesc = KeywordLibManager.Instance.GetAlarmName(kw.AlarmType);
                        KeyWordModel keyWord = KeyWordsLib.FirstOrDefault(key => key.Id.Equals(kw.Id));
                        if (keyWord != null)
                        {
                            kw.AlarmTypeDesc = keyWord.AlarmTypeDesc;
                        }

                        DispatcherHelper.CheckBeginInvokeOnUI(() => {
                            KeyWords.Add(kw);
                        });
                    });

                    return;
                }
                // Reached for a non-zero status; the failure callback below shows the same tip.
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, () => { ShowBusyLoading(false); ShowTip(ResourceHelper.FindKey("SearchFailed")); }, 60000);
        }

        /// <summary>
        /// Nothing is sent until the user picks devices: the select-device dialog allows
        /// multi-select, shows only online devices with FilterDevType 1, and its callback gets the
        /// chosen DeviceNode list.
        /// </summary>
        private void OnAdd()
        {
            if (KeyWordsLib.Count(k => k.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("NotSelectKeywordTip"));
                return;
            }

            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                SelectChannelsOnly = false,
                IsOnlyShowOnline = true,
                FilterDevType = 1,
                Callback = devices =>
                {
                    // The checked set is read when the dialog returns, not when Add was pressed,
                    // so checks changed in between are what gets sent.
                    DoAddKeywordsToDev(devices, KeyWordsLib.Where(k => k.IsChecked).ToList());
                }
            });
        }

        /// <summary>
        /// Deletes the checked entries of KeyWords from device _devId only.
        /// </summary>
        private void OnDelete()
        {
            if (KeyWords.Count(k => k.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("NotSelectKeywordTip"));
                return;
            }

            LoadingTip = ResourceHelper.FindKey("Sending");
            ShowBusyLoading(true);

            // The checked entries are captured before sending, so the success callback removes
            // exactly these objects even if checks change meanwhile; their Ids are joined with ','
            // into one request.
            List<KeyWordModel> checkKeywords = KeyWords.Where(k => k.IsChecked).ToList();

            var req = new DeleteDevKeyWordsRequest
            {
                Cmd = "keywordLibraryManagerDel",
                DevIds = _devId,
                Ids = checkKeywords.Select(w => w.Id).ToList().JoinTogether(','),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _jt808NetService.WebSocketRequest(req, (string p) =>
            {
                ShowBusyLoading(false);
                var dynOB = JsonConvert.DeserializeObject<ResponseBaseModel>(p);
                if (dynOB != null && dynOB.ErrorCode == 0)
                {
                    foreach(var kw in checkKeywords)
                    {
                        // Each removal is queued on the UI thread separately; removing an object
                        // no longer in KeyWords, for example after a new search, has no effect.
                        DispatcherHelper.CheckBeginInvokeOnUI(() => {
                            kw.IsChecked = false;
                            KeyWords.Remove(kw);
                        });
                    }

                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, 30000);
        }
        /// <summary>
        /// Clearing wipes the device's list, so it runs only after the user confirms the warning
        /// popup; the confirm command passes _devId.
        /// </summary>
        private void OnClear()
        {
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("WarningTitle"),
                    Message = ResourceHelper.FindKey("ClearDeviceKeywordWarningTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        DoClearKeywordsOnDevice(_devId);
                    }),
                },
                WindowType = WindowType.SimplePopup
            });
        }
    }
}
