/*
 * Dialog view model that sends one text message to any number of JT808 devices checked in an
 * embedded vehicle tree. The constructor configures the tree, presets the three dropdown
 * selections and builds their sources from resource strings. OnSendTxt first checks the selection
 * and the text. It then packs the flag dropdown, the display and TTS check boxes and the second
 * flag dropdown into one integer and sends a single jT2019SendText request. The status field of
 * the reply decides between a success and a failure tip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Prism.Commands;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    ///     文本下发
    /// </summary>
    public class TxtSendJt2019ViewModel : BaseDialogViewModel
    {
        /// <summary>
        ///     设备编号
        /// </summary>
        private readonly string _devId;

        /// <summary>
        ///     车牌号
        /// </summary>
        private readonly string _plateNo;

        /// <summary>
        /// Both services are resolved once in the constructor and kept for the life of the
        /// instance.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private readonly IJt808NetService _jt808NetService;

        private bool _screenDisplayFlag;
        /// <summary>
        /// _sendTextFlag holds a TxtSendType value and _sendTextFlag5 a TextFlag5Type value;
        /// OnSendTxt folds both, plus the two check boxes, into the single SendTextFlag it sends.
        /// </summary>
        private int _sendTextFlag;
        private int _sendTextFlag5;
        private int _sendTextType;

        private bool _ttsBroadcastFlag;
        private string _txtContent;

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="plateNo"></param>
        public TxtSendJt2019ViewModel(string devId, string plateNo)
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._devId = devId;
            this._plateNo = plateNo;
            // The tree lists only online JT devices whose SupportTts is true, allows search and
            // multiple checks, and hides channels.
            VehicleTreeVm = new VehicleTreeViewModel
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true,
                IsJtDevOnly = true,
                FilterFunc = p => p.SupportTts
            };
            // The device the dialog was opened for is given to the tree as its default selection
            // by plate number.
            VehicleTreeVm.DefSelectDev = _plateNo;
            // Defaults are flag Service (1), type Service (2) and second flag CenterNavigate (0).
            // With no boxes checked, these send SendTextFlag 1 and SendTextType 2.
            SendTextFlag = TxtSendType.Service;
            SendTextType = TextType.Service;
            SendTextFlag5 = TextFlag5Type.CenterNavigate;

            // The dropdown sources hold each constant as a string Value, such as "1", while the
            // bound selection properties are ints.
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        ///     发送文本命令
        /// </summary>
        public ICommand SendTxtCommand { get; private set; }

        /// <summary>
        ///     车辆树视图模型
        /// </summary>
        public VehicleTreeViewModel VehicleTreeVm { get; }

        /// <summary>
        ///     文本标志数据源
        /// </summary>
        public List<KeyValueModel> TextFlagDataSource { get; set; }

        /// <summary>
        ///     文本类型数据源
        /// </summary>
        public List<KeyValueModel> TextTypeDataSource { get; set; }

        /// <summary>
        ///     文本标志5数据源
        /// </summary>
        public List<KeyValueModel> TextFlag5DataSource { get; set; }

        public int SendTextType
        {
            get { return _sendTextType; }
            set { Set(() => SendTextType, ref _sendTextType, value); }
        }

        public int SendTextFlag
        {
            get { return _sendTextFlag; }
            set { Set(() => SendTextFlag, ref _sendTextFlag, value); }
        }

        public int SendTextFlag5
        {
            get { return _sendTextFlag5; }
            set { Set(() => SendTextFlag5, ref _sendTextFlag5, value); }
        }

        /// <summary>
        ///     屏幕显示
        /// </summary>
        public bool ScreenDisplayFlag
        {
            get { return _screenDisplayFlag; }
            set { Set(() => ScreenDisplayFlag, ref _screenDisplayFlag, value); }
        }

        /// <summary>
        ///     TTS播读
        /// </summary>
        public bool TtsBroadcastFlag
        {
            get { return _ttsBroadcastFlag; }
            set { Set(() => TtsBroadcastFlag, ref _ttsBroadcastFlag, value); }
        }

        public string TxtContent
        {
            get { return _txtContent; }
            set { Set(() => TxtContent, ref _txtContent, value); }
        }

        /// <summary>
        ///     初始化命令
        /// </summary>
        private void InitCommand()
        {
            SendTxtCommand = new DelegateCommand(OnSendTxt);
        }

        /// <summary>
        ///     初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            // Flag choices use TxtSendType, where Notify is 3, while the type choices below use
            // TextType, where Notify is 1, so the same label maps to different numbers in the two
            // lists.
            TextFlagDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_Service"),
                    Value = TxtSendType.Service.ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_Urgent"),
                    Value = TxtSendType.Urgent.ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_Notification"),
                    Value = TxtSendType.Notify.ToString()
                }
            };
            TextTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_Notification"),
                    Value = TextType.Notify.ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_Service"),
                    Value = TextType.Service.ToString()
                }
            };
            TextFlag5DataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_CenterNavigate"),
                    Value = TextFlag5Type.CenterNavigate.ToString()
                }, 
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808_TextMessageSent_CanBusErrCode"),
                    Value = TextFlag5Type.CanBusErrCode.ToString()
                }
            };
        }

        private void OnSendTxt()
        {
            // A missing selection is reported as a popup tip. Null or empty text is reported
            // through ErrorMsg inside the dialog instead. ErrorMsg is cleared only once both
            // checks pass.
            if (VehicleTreeVm.SelectedNodes.Count < 1)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }
            if (string.IsNullOrEmpty(TxtContent))
            {
                ErrorMsg = ResourceHelper.FindKey("Jt808_PopUp_ContentNotEmpty");
                return;
            }
            ErrorMsg = "";
            // The flag starts from the selected TxtSendType. Each checked box applies
            // BitHelper.BitSet with 2 or 3, and the second dropdown value is shifted left by 5 and
            // ORed in. Example: Urgent (2), no boxes and CanBusErrCode (1) give 2 | (1 << 5) = 34.
            var sendTextFlag = SendTextFlag;
            if (ScreenDisplayFlag)
            {
                sendTextFlag = BitHelper.BitSet(2, sendTextFlag);
            }
            if (TtsBroadcastFlag)
            {
                sendTextFlag = BitHelper.BitSet(3, sendTextFlag);
            }
            sendTextFlag |= SendTextFlag5 << 5;
            // One request carries all checked NodeIds joined by ',', so every checked device
            // receives the same text, flag and type in a single send.
            var request = new TxtSendRequest
            {
                Cmd = "jT2019SendText",
                DevIds = VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList().JoinTogether(','),
                SendTextFlag = sendTextFlag,
                SendTextType = SendTextType,
                TxtContent = TxtContent
            };

            // A reply whose $.status is 0 shows success and any other status shows failure. A
            // reply that deserializes to null shows nothing, and a transport failure shows the
            // failure tip.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                var jObj = JsonConvert.DeserializeObject<JObject>(p);
                if (jObj != null)
                {
                    if (jObj.GetToken<int>("$.status") == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
            });
        }

        /// <summary>
        /// Popup path, as opposed to the in-dialog ErrorMsg used for empty text.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        /// <summary>
        /// TextType values are sent as SendTextType unchanged.
        /// </summary>
        private static class TextType
        {
            public const int Notify = 1;
            public const int Service = 2;
        }

        /// <summary>
        /// TextFlag5Type values end up in SendTextFlag from bit 5 upward after OnSendTxt shifts
        /// them.
        /// </summary>
        private static class TextFlag5Type
        {
            public const int CenterNavigate = 0;
            public const int CanBusErrCode = 1;
        }

        /// <summary>
        /// TxtSendType values form the low part of SendTextFlag before the check box bits and the
        /// shifted second flag are added.
        /// </summary>
        private static class TxtSendType
        {
            public const int Service = 1;
            public const int Urgent = 2;
            public const int Notify = 3;
        }
    }
}
