/*
 * Builds a dialog that pushes an alarm text-to-speech message to one or more devices checked in a
 * vehicle tree. The constructor resolves the event aggregator and the JT808 network service, sets
 * default alarm fields, and builds the tree and the option lists. OnLoaded then asks the server
 * for stored alarm prompts and caches them by alarm id in _alarmInfos. Picking an alarm id through
 * SelectAlarmIdCommand copies the cached prompt into AlarmContent. SendTtsCommand checks the
 * selection, sends a sendAlarmContent request over the web socket and reports the outcome through
 * ShowTipEvent; a successful send also publishes CloseSendAlarmTtsWindowEvent.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class SendAlarmTtsViewModel : BaseDialogViewModel
    {
        #region Fields

        private readonly string _devId;
        /// <summary>
        /// Handed to the tree as DefSelectDev; the request itself takes its device ids from the
        /// tree's SelectedNodes, not from this field.
        /// </summary>
        private readonly string _devName;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// Maps alarm id to prompt text. It is filled by the searchAlarmPrompt reply in OnLoaded
        /// and read by OnSelectAlarmId, and it stays empty until that reply arrives, or for good if
        /// the reply fails or has a non-zero status.
        /// </summary>
        private readonly Dictionary<int, string> _alarmInfos = new Dictionary<int, string>();

        #endregion

        #region Ctor

        public SendAlarmTtsViewModel(string devId, string devName)
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _devId = devId;
            _devName = devName;

            // Each default is a listed option value: level 2 and state 1 both appear in their
            // lists, and 4097 is the first entry of AlarmIdDataSource.
            AlarmLevel = 2;
            AlarmState = 1;
            AlarmId = 4097;
            Title = ResourceHelper.FindKey("SendAlarmTts") ?? "";
            AlarmTime = System.DateTime.Now;

            // The tree allows search and multi-check, lists only online devices and hides
            // channels; its SelectedNodes decide who receives the message.
            VehicleTreeVm = new VehicleTreeViewModel()
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true
            };
            VehicleTreeVm.DefSelectDev = _devName;

            InitCommand();
            InitDataSource();
        }

        #endregion

        #region Properties

        public List<KeyValueModel> AlarmLevelDataSource { get; private set; }

        public List<KeyValueModel> AlarmStateDataSource { get; private set; }

        public List<KeyValueModel> AlarmIdDataSource { get; private set; }

        public VehicleTreeViewModel VehicleTreeVm { get; }

      

        private int _alarmId;

        public int AlarmId
        {
            get { return _alarmId; }
            set
            {
                Set(() => AlarmId, ref _alarmId, value);
            }
        }

        private int _alarmLevel;

        public int AlarmLevel
        {
            get { return _alarmLevel; }
            set
            {
                Set(() => AlarmLevel, ref _alarmLevel, value);
            }
        }

        private int _alarmState;
        public int AlarmState
        {
            get { return _alarmState; }
            set
            {
                Set(() => AlarmState, ref _alarmState, value);
            }
        }

        private System.DateTime _alarmTime;

        public System.DateTime AlarmTime
        {
            get { return _alarmTime; }
            set
            {
                Set(() => AlarmTime, ref _alarmTime, value);
            }
        }

        private string _alarmContent;

        public string AlarmContent
        {
            get { return _alarmContent; }
            set
            {
                Set(() => AlarmContent, ref _alarmContent, value);
            }
        }


        #endregion

        #region Commands

        public ICommand SendTtsCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand SelectAlarmIdCommand { get; private set; }

        #endregion

        #region Methods

        private void InitCommand()
        {
            SendTtsCommand = new DelegateCommand(OnSendTts);
            CancelCommand = new DelegateCommand(OnCancel);
            SelectAlarmIdCommand = new DelegateCommand<KeyValueModel>(OnSelectAlarmId);
        }

        private void InitDataSource()
        {
            AlarmLevelDataSource = new List<KeyValueModel>
            {
                 new KeyValueModel { Name = ResourceHelper.FindKey("Jt808AlarmLevel1"),Value = "1" },
                 new KeyValueModel { Name = ResourceHelper.FindKey("Jt808AlarmLevel2"),Value = "2" },
                 new KeyValueModel { Name = ResourceHelper.FindKey("Jt808AlarmLevel3"),Value = "3" },
            };

            // The third displayed state carries the value 3, not 2, so its position in the list
            // and the number it stands for differ.
            AlarmStateDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtAlarmState0"),Value="0" },     //静默(GB32960时值)
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtAlarmState1"),Value="1" },     //消警(GB32960时值)
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtAlarmState2"),Value="3" },     //其他(GB32960时值)
            };
           
            // Alarm id values are decimal strings that OnSelectAlarmId turns into ints with ToInt
            // to look up _alarmInfos. Two entries share 12290, so both pick the same cached
            // prompt.
            AlarmIdDataSource = new List<KeyValueModel>()
            {
                //主类型0x1001
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmFatigueAlarm"),Value = "4097" }, //疲劳

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAbsentMindAlarm"),Value = "4098" }, //分心

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmSmokeAlarm"),Value = "4099" }, //抽烟

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmTalkWhileDriving"),Value = "4100" }, //打电话

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmunTSWAlarm"),Value = "4101" }, //未系安全带

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmNoWSBAlarm"),Value = "4102" },

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAbnormalDriveAlarm"),Value = "4103" }, //不正常驾驶行为报警

                //主类型0x2001
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasFrontCollisionAlarm"),Value = "8193" }, //前向碰撞报警

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasDistanceTooCloseAlarm"),Value = "8194" }, //车距过近报警

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasDeviateAlarm"),Value = "8195" },  //偏离车道警报

                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasPassbyCollisionAlarm"),Value = "8196" }, //碰撞危险报警

                //主类型0x3001
                new KeyValueModel(){ Name = ResourceHelper.FindKey("MainTypeBsd"),Value = "12289" }, //盲区监测

                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType85"),Value = "12290" }, //左后车辆接近报警

                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType54"),Value = "12290" }, //右后车辆接近报警

                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType7"),Value = "12291" }, //后方接近报警

                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType20"),Value = "12292" }, //超速报警
            };
        }

        private void ShowTip(string message)
        {
            // This view model only publishes the message; whatever handles ShowTipEvent does the
            // showing.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        private void OnSendTts()
        {
            // -1 is the value for no alarm id chosen. This check runs before the device check, so
            // with neither chosen only the alarm-id tip appears.
            if (AlarmId == -1)
            {
                ShowTip(ResourceHelper.FindKey("NoAlarmIdSelected"));
                return;
            }

            if (VehicleTreeVm.SelectedNodes.Count < 1)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }

            // IsBusy stays true until one of the two callbacks below clears it.
            IsBusy = true;
            // Every checked node's NodeId goes into one request, joined with ','; for checked
            // nodes A and B the DevIds string is "A,B".
            string devIds = VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList().JoinTogether(',');
            // AlarmTime is sent as text in the yyyy-MM-dd HH:mm:ss pattern. Crc32 is computed over
            // a fresh Guid string, so it changes on every send and is not derived from the
            // payload.
            var request = new SendAlarmTtsRequest
            {
                
                Cmd = "sendAlarmContent",
                DevIds = devIds,
                AlarmInfo = new AlarmIdInfo()
                {
                    AlarmId = AlarmId,
                    AlarmLevel = AlarmLevel,
                    AlarmState = AlarmState,
                    AlarmTime = AlarmTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    AlarmContent = AlarmContent,
                },
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            // The reply callback clears IsBusy through the dispatcher helper before it looks at
            // the reply, so the busy state ends whatever the answer; the failure callback does the
            // same.
            _jt808NetService.WebSocketRequest(request, (string p) =>
            {
                CommonHelper.LogDebug(p);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                // A reply that deserializes to null gives no tip at all. Status 0 closes the
                // window and then shows the success tip; any other status only shows the failure
                // tip and leaves the dialog open.
                var jobj = JsonConvert.DeserializeObject<JObject>(p);
                if (jobj != null)
                {
                    if (jobj.GetToken<int>("$.status") == 0)
                    {
                        OnCancel();
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }
            }, () =>
            {
                // On failure the dialog stays open with its inputs, so the user can send again.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
            }, 30000);
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseSendAlarmTtsWindowEvent>().Publish(string.Empty);
        }

        private void OnSelectAlarmId(KeyValueModel alarm)
        {
            // A null selection leaves AlarmContent unchanged.
            if (alarm == null)
            {
                return;
            }
            int alarmId = alarm.Value.ToInt();
            // With no cached entry for this id, for instance before the OnLoaded reply arrives,
            // AlarmContent keeps whatever text it already has.
            if (_alarmInfos.TryGetValue(alarmId, out var info))
            {
                AlarmContent = info;
            }
        }

        #endregion


        public override void OnLoaded()
        {
            // Requests the stored prompt texts when the view loads. The reply fills _alarmInfos,
            // so an alarm picked before it arrives gets no prompt.
            RequestBaseModel request = new RequestBaseModel
            {
                
                Cmd = "searchAlarmPrompt"
            };

            _jt808NetService.WebSocketRequest(request, (string paramInfo) =>
            {
                CommonHelper.LogDebug(paramInfo);
                var jobj = JsonConvert.DeserializeObject<JObject>(paramInfo);
                if (jobj != null)
                {
                    // Only a status of 0 with a data array is used; any other reply, and the empty
                    // failure callback, leave the cache as it is without telling the user.
                    if (jobj.GetToken<int>("$.status") == 0)
                    {
                        var alarmArray = jobj.GetToken<JArray>("$.data");
                        if (alarmArray == null)
                        {
                            return;
                        }

                        alarmArray.ToList().ForEach(alarm =>
                        {
                            // Each array element supplies alarmId and content, and
                            // ObjectExtension.Add stores the content under that id.
                            int alarmId = alarm.GetToken<int>("$.alarmId");
                            string content = alarm.GetToken<string>("$.content");

                            ObjectExtension.Add(_alarmInfos, alarmId, content);
                        });
                    }
                }

            }, () => { }, 30000);
        }
    }
}
