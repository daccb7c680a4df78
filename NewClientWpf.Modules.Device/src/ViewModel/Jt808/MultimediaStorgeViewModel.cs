/*
 * Backs the JT808 multimedia-storage panel for one device, turning form input into three WebSocket
 * commands: checkSingleMedia, getMedia and mediaSearch. The constructor stores the device ID,
 * resolves the JT808 network service and event aggregator from the service locator, and builds the
 * commands; LoadCommand then seeds the time ranges. Each command checks its own fields and reports
 * input errors in its own tip property, while device replies are reported through ShowTipEvent
 * pop-ups. Combo-box selections arrive as ComboBoxItem objects whose Name carries the value to
 * send after an underscore. Only mediaSearch fills Datas with rows built from the reply.
 */
using System;
using System.Collections.ObjectModel;
using NewClientWpf.Model;
using NewClientWpf.Infrastructure;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Model.JsonModel;
using System.Windows.Controls;
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Two forms share this class. The unprefixed time, channel and type fields feed getMedia, the
    /// S-prefixed ones feed mediaSearch, and each form has its own tip text.
    /// </summary>
    public class MultimediaStorgeViewModel : ObservableBase
    {

        private IJt808NetService iJt808NetService;
        private IEventAggregator eventAggregator;

        /// <summary>
        /// 设备ID
        /// </summary>
        private string DevID;

        /// <summary>
        /// 媒体ID
        /// </summary>
        public string MediaId { get; set; }

        /// <summary>
        /// 参数保存位置
        /// </summary>
        public object SelectItem { get; set; }

        /// <summary>
        /// 提示框信息
        /// </summary>
        private string checkTipMsg;
        /// <summary>
        /// Tip text for the checkSingleMedia form. It is cleared at the start of each send and set
        /// to a resource message or an exception's text on failure.
        /// </summary>
        public string CheckTipMsg
        {
            get
            {
                return checkTipMsg;
            }
            set
            {
                Set(() => CheckTipMsg, ref checkTipMsg, value);
            }
        }

        /// <summary>
        /// 媒体类型
        /// </summary>
        public object MediaTypeSel { get; set; }

        /// <summary>
        /// 通道
        /// </summary>
        public string Channel { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        public object EventTypeSel { get; set; }

        /// <summary>
        /// 查询-起始时间
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// Start of the getMedia range. Together with EndTime it must describe a span longer than
        /// zero, because equal times are rejected.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                Set(() => StartTime, ref startTime, value);
            }
        }

        /// <summary>
        /// 查询-结束时间
        /// </summary>
        private DateTime endTime;
        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                Set(() => EndTime, ref endTime, value);
            }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public object DeleteSel { get; set; }

        /// <summary>
        /// 提示
        /// </summary>
        private string upTipMsg;
        /// <summary>
        /// Error text for the getMedia form; it also receives the message of any exception thrown
        /// while that request is being built.
        /// </summary>
        public string UpTipMsg
        {
            get
            {
                return upTipMsg;
            }
            set
            {
                Set(() => UpTipMsg, ref upTipMsg, value);
            }
        }

        /// <summary>
        /// 搜索回来的数据
        /// </summary>
        private ObservableCollection<MulSearchData> datas;
        /// <summary>
        /// Rows from the latest mediaSearch reply. After the constructor, this collection is
        /// changed only through Clear and Add calls made via the UI dispatcher helper.
        /// </summary>
        public ObservableCollection<MulSearchData> Datas
        {
            get
            {
                return datas;
            }
            set
            {
                Set(() => Datas, ref datas, value);
            }
        }

        /// <summary>
        /// 媒体类型
        /// </summary>
        public object SMediaTypeSel { get; set; }

        /// <summary>
        /// 通道
        /// </summary>
        public string SChannel { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        public object SEventTypeSel { get; set; }

        /// <summary>
        /// 查询-起始时间
        /// </summary>
        private DateTime sStartTime;
        /// <summary>
        /// Start of the mediaSearch range; LoadCommand sets it to midnight today.
        /// </summary>
        public DateTime SStartTime
        {
            get
            {
                return sStartTime;
            }
            set
            {
                Set(() => SStartTime, ref sStartTime, value);
            }
        }

        /// <summary>
        /// 查询-结束时间
        /// </summary>
        private DateTime sEndTime;
        public DateTime SEndTime
        {
            get
            {
                return sEndTime;
            }
            set
            {
                Set(() => SEndTime, ref sEndTime, value);
            }
        }

        /// <summary>
        /// 提示
        /// </summary>
        private string supTipMsg;
        /// <summary>
        /// Error text for the mediaSearch form, set by its range checks or by exceptions raised
        /// while building the request.
        /// </summary>
        public string SUpTipMsg
        {
            get
            {
                return supTipMsg;
            }
            set
            {
                Set(() => SUpTipMsg, ref supTipMsg, value);
            }
        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        public Prism.Commands.DelegateCommand SetCommandQuery { get; set; }

        /// <summary>
        /// 检索按钮
        /// </summary>
        public Prism.Commands.DelegateCommand SetCommandUp { get; set; }

        /// <summary>
        /// 设置按钮
        /// </summary>
        public Prism.Commands.DelegateCommand SetCommand { get; set; }

        /// <summary>
        /// 加载命令
        /// </summary>
        public Prism.Commands.DelegateCommand LoadCommand { get; set; }


        /// <summary>
        /// devID is kept for the DevIdnos field of every request. Datas starts empty so a view can
        /// bind to it before any search runs.
        /// </summary>
        public MultimediaStorgeViewModel(string devID)
        {
            this.DevID = devID;
            iJt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Datas = new ObservableCollection<MulSearchData>();
            InitCmd();
        }

        /// <summary>
        /// 弹框提示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowTip(string msg)
        {
            // Publishing ShowTipEvent hands the message to whichever subscriber shows the pop-up,
            // so this model holds no window reference.
            eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCmd()
        {
            // Until this runs, all four times are default DateTime values. Both range checks would
            // then reject them as equal.
            LoadCommand = new Prism.Commands.DelegateCommand(() =>
            {
                StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // The getMedia end is one minute past now, while the search end is exactly now.
                // For example, at 14:30 getMedia covers 00:00 to 14:31 and mediaSearch covers
                // 00:00 to 14:30.
                EndTime = DateTime.Now.AddMinutes(1);
                SStartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                SEndTime = DateTime.Now;
            });

            //设置按钮
            SetCommand = new Prism.Commands.DelegateCommand(() =>
            {
                try
                {
                    // Cleared first so an old message does not linger after a retry.
                    CheckTipMsg = "";
                    CheckSingleMediaModel param = new CheckSingleMediaModel();
                    param.Cmd = "checkSingleMedia";
                    param.DevIdnos = DevID;
                    // int.Parse throws on empty or non-numeric text. The catch below then puts
                    // that message into CheckTipMsg, and nothing is sent.
                    param.MediaId = int.Parse(MediaId);
                    // Only 0 to 255 inclusive is accepted; for example, 300 stops here with the
                    // out-of-range tip.
                    if (param.MediaId < 0 || param.MediaId > 255)
                    {
                        CheckTipMsg = ResourceHelper.FindKey("Jt808MediaStorageIdOutOfRange");
                        return;
                    }
                    // The flag comes from the selected item's Name: a name such as X_1 splits on
                    // the underscore, and part [1] parses to 1. A null selection, a name without
                    // an underscore, or non-numeric text after it throws and lands in the catch.
                    ComboBoxItem item = (ComboBoxItem)SelectItem;                                     
                    string[] str = item.Name.Split('_');
                    param.Flag = int.Parse(str[1]);
                    // The first callback receives the reply JSON and branches on ErrorCode, where
                    // 0 shows the success tip. The second, argument-free callback shows the same
                    // failure tip as a non-zero code.
                    iJt808NetService.WebSocketRequest(param, (data) =>
                    {
                        ExerciseRequestDataModel exRequestModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);
                        if (exRequestModel.ErrorCode == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        }
                        else
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                        }
                    }, () =>
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }, 30000);

                }
                catch (Exception exp)
                {
                    // Parse, cast and range-related exceptions raised while building the request
                    // are shown as this form's tip text.
                    CheckTipMsg = exp.Message;
                }
            });

            //多媒体检索按钮
            SetCommandUp = new Prism.Commands.DelegateCommand(() =>
            {
                try
                {
                    UpTipMsg = "";
                    GetMediaModel param = new GetMediaModel();
                    param.Cmd = "getMedia";
                    param.DevIdnos = DevID;
                    // The channel follows the same 0 to 255 rule as the media ID.
                    param.Channel = int.Parse(Channel);
                    if (param.Channel < 0 || param.Channel > 255)
                    {
                        UpTipMsg = ResourceHelper.FindKey("Jt808MediaStorageChannelOutOfRange");
                        return;
                    }
                    // Rejects an end time equal to or before the start, such as 10:00 to 10:00.
                    if (EndTime.CompareTo(StartTime) <= 0)
                    {
                        UpTipMsg = ResourceHelper.FindKey("SearchTimeIntervalInvalid");
                        return;
                    }
                    // All three selections are required here. If any is null, reading its Name
                    // throws, and that exception's message appears in UpTipMsg.
                    ComboBoxItem item = (ComboBoxItem)MediaTypeSel;
                    string[] str = item.Name.Split('_');
                    param.MediaType = int.Parse(str[1]);

                    ComboBoxItem item2 = (ComboBoxItem)EventTypeSel;
                    string[] str2 = item2.Name.Split('_');
                    param.EventType = int.Parse(str2[1]);

                    // Times are sent as text in yyyy-MM-dd HH:mm:ss with a 24-hour clock, so half
                    // past two in the afternoon becomes 14:30:00 in the time part.
                    param.StartTime = StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                    param.EndTime = EndTime.ToString("yyyy-MM-dd HH:mm:ss");

                    ComboBoxItem temp = (ComboBoxItem)DeleteSel;
                    string[] strtemp = temp.Name.Split('_');
                    // bool.Parse accepts True or False in any letter case, so the item name must
                    // end in one of those words, such as X_true; anything else throws.
                    param.Delete = bool.Parse(strtemp[1]);

                    // Reply handling matches checkSingleMedia: ErrorCode 0 shows the success tip,
                    // while any other code or the failure callback shows the send-failure tip.
                    iJt808NetService.WebSocketRequest(param, (data) =>
                    {
                        ExerciseRequestDataModel exRequestModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);
                        if (exRequestModel.ErrorCode == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        }
                        else
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                        }
                    }, () =>
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }, 30000);

                }
                catch (Exception exp)
                {
                    UpTipMsg = exp.Message;
                }
            });

            //多媒体查询按钮
            SetCommandQuery = new Prism.Commands.DelegateCommand(() =>
            {
                try
                {
                    // Cleared first so an earlier validation message disappears once the search is
                    // sent again.
                    SUpTipMsg = "";
                    MediaSearchModel param = new MediaSearchModel();
                    param.Cmd = "mediaSearch";
                    param.DevIdnos = DevID;
                    param.Channel = int.Parse(SChannel);
                    if (param.Channel < 0 || param.Channel > 255)
                    {
                        SUpTipMsg = ResourceHelper.FindKey("Jt808MediaStorageChannelOutOfRange");
                        return;
                    }
                    if (SEndTime.CompareTo(SStartTime) <= 0)
                    {
                        SUpTipMsg = ResourceHelper.FindKey("SearchTimeIntervalInvalid");
                        return;
                    }
                    // Media type and event type are optional here. When a selection is null, the
                    // model's field is left at whatever value it already holds.
                    if (SMediaTypeSel != null)
                    {
                        ComboBoxItem item = (ComboBoxItem)SMediaTypeSel;
                        string[] str = item.Name.Split('_');
                        param.MediaType = int.Parse(str[1]);
                    }

                    if (SEventTypeSel != null)
                    {
                        ComboBoxItem item2 = (ComboBoxItem)SEventTypeSel;
                        string[] str2 = item2.Name.Split('_');
                        param.EventType = int.Parse(str2[1]);
                    }

                    // Old rows are removed before sending. The removal goes through the UI
                    // dispatcher helper because WPF expects changes to a bound
                    // ObservableCollection on the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Datas.Clear();
                    });

                    param.StartTime = SStartTime.ToString("yyyy-MM-dd HH:mm:ss");
                    param.EndTime = SEndTime.ToString("yyyy-MM-dd HH:mm:ss");
                    // This reply is read as a raw JObject and judged by its message field, whereas
                    // the other two commands check an ErrorCode.
                    iJt808NetService.WebSocketRequest(param, (data) =>
                    {
                        try
                        {
                            JObject obj = JsonConvert.DeserializeObject<JObject>(data);
                            // Upper-casing makes the check ignore letter case, so ok, Ok and OK
                            // all count as success. Any other message is shown to the user as it
                            // stands.
                            if (obj["message"].ToString().ToUpper().Equals("OK"))
                            {
                                // Each array element becomes one MulSearchData row. An element
                                // without channel, mediaId or vehicleStatus throws inside the
                                // loop; rows already queued stay in Datas, and the outer catch
                                // logs the exception and rethrows it.
                                JArray objDatas = JArray.FromObject(obj["data"]);
                                for (int i = 0; i < objDatas.Count; i++)
                                {
                                    MulSearchData searchData = new MulSearchData();
                                    // The (int) casts on JToken require a numeric value, or a
                                    // string that parses as one, or they throw.
                                    searchData.channel = (int)objDatas[i]["channel"];
                                    // Media type codes map to localized labels: 0 is image, 1 is
                                    // audio and 2 is video. Any other code leaves mediaType null.
                                    switch (objDatas[i]["mediaType"].ToString())
                                    {
                                        case "0": searchData.mediaType = ResourceHelper.FindKey("Jt808MediaTypeImage"); break;
                                        case "1": searchData.mediaType = ResourceHelper.FindKey("Jt808MediaTypeAudio"); break;
                                        case "2": searchData.mediaType = ResourceHelper.FindKey("Jt808MediaTypeVideo"); break;
                                    }

                                    // Event codes 0 to 3 map to the platform, timer, robbery and
                                    // collision/rollover labels; any other code leaves eventType
                                    // null.
                                    switch (objDatas[i]["eventType"].ToString())
                                    {
                                        case "0": searchData.eventType = ResourceHelper.FindKey("Jt808MediaStoragePlatformEventType"); break;
                                        case "1": searchData.eventType = ResourceHelper.FindKey("Jt808MediaStorageTimerEventType"); break;
                                        case "2": searchData.eventType = ResourceHelper.FindKey("Jt808MediaStorageRobberyEventType"); break;
                                        case "3": searchData.eventType = ResourceHelper.FindKey("Jt808MediaStorageCollisionRollOverEventType"); break;
                                    }

                                    searchData.mediaId = (int)objDatas[i]["mediaId"];
                                    // vehicleStatus is turned back into text and parsed again as
                                    // its own object, and only its dateTime value is kept, as a
                                    // string.
                                    JObject vehicleStatus = JsonConvert.DeserializeObject<JObject>(objDatas[i]["vehicleStatus"].ToString());
                                    searchData.dateTime = vehicleStatus["dateTime"].ToString();
                                    // searchData is declared inside the loop, so each queued
                                    // lambda captures its own row rather than the last one.
                                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                    {
                                        Datas.Add(searchData);
                                    });
                                }
                            }
                            else
                            {
                                // A message other than OK goes straight into the pop-up, so the
                                // user sees the server's own wording.
                                eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                                {
                                    Message = obj["message"].ToString()
                                });
                            }
                        }
                        catch (Exception ex) { Console.WriteLine(ex); throw; }
                    }, () =>
                    {
                        // The argument-free callback shows the generic send-failure tip. Datas is
                        // left as the earlier Clear made it.
                        eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    }, 30000);
                }
                catch (Exception exp)
                {
                    // Holds the parse, cast and range errors raised while the search request is
                    // being built.
                    SUpTipMsg = exp.Message;
                }
            });
        }
    }

    /// <summary>
    /// One row of a mediaSearch reply. mediaType and eventType hold localized labels rather than
    /// the numeric codes, and dateTime is the vehicle status time as text.
    /// </summary>
    public class MulSearchData
    {
        public int channel { get; set; }
        public string mediaType { get; set; }
        public string eventType { get; set; }
        public int mediaId { get; set; }
        public string dateTime { get; set; }
    }
}
