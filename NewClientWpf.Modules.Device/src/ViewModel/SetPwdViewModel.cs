/*
 * A dialog view model that sends a lock password setting to one device over the JT808 web socket
 * service and reports the outcome through event aggregator events. Confirm builds either a
 * fixed-password or a dynamic-password request, depending on FixPwd, and sends it with a 30 second
 * timeout. A reply with status 0 closes the dialog and shows a success tip. Any other status, or
 * the failure callback, shows a failure tip and leaves the dialog open.
 */
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class SetPwdViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;
        #region Content
        /// <summary>
        /// Both services are resolved from the service locator before the commands exist, because
        /// every command path uses them. FixPwd starts true, so Confirm sends a fixed password
        /// unless the view clears it.
        /// </summary>
        public SetPwdViewModel()
        {
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            FixPwd = true;
            InitCommand();
            Subscribe();
        }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// The caller sets SerialNum and DevId before Confirm; they are read when the request is
        /// built, not when they are assigned.
        /// </summary>
        public string SerialNum { get; set; }
        public string DevId { get; set; }

        private bool _fixPwd;
        public bool FixPwd
        {
            get { return _fixPwd; }
            set { Set(() => FixPwd, ref _fixPwd, value); }
        }

        private string _pwd;
        public string Pwd
        {
            get { return _pwd; }
            set { Set(() => Pwd, ref _pwd, value); }
        }

        /// <summary>
        /// Num is sent as the Number field only in the fixed-password request.
        /// </summary>
        private int _num;
        public int Num
        {
            get { return _num; }
            set { Set(() => Num, ref _num, value); }
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void Subscribe()
        {

        }
        #endregion

        #region Private Method
        /// <summary>
        /// 显示提示窗口
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // The tip is only published here; showing it is left to whichever subscriber handles
            // ShowTipEvent.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }
        /// <summary>
        /// 配置动态密码
        /// </summary>
        private void DoSetDynamicPwd()
        {
            // The dynamic request omits Pwd and Number and uses OperType 2, while the fixed
            // request uses 1; SetType is 1 in both. Crc32 is a random value from 0 to int.MaxValue
            // - 1, seeded with the current millisecond, so requests built in the same millisecond
            // of different seconds share it.
            var requestParam = new SetDynamicPwdRequest()
            {
                Cmd = "ivmsLogisticsLockSetParam",
                Crc32 = (uint)new Random(DateTime.Now.Millisecond).Next(0, int.MaxValue),
                DevIds = DevId,
                DataInfo = new DynamicDataInfoModel()
                {
                    SerialNumber = SerialNum,
                    SetType = 1,
                    OperType = 2
                }
            };

            // The first callback parses the reply as a JSON object and reads its top-level status
            // field. The second callback is the failure path; timeOut is in milliseconds, so 30 *
            // 1000 gives 30 seconds.
            _webNetService.WebSocketRequest(requestParam, (result) =>
            {
                var response = JsonConvert.DeserializeObject<JObject>(result);
                var status = response.GetToken<int>("$.status");
                if (status == 0)
                {
                    // The dialog closes before the success tip appears; on failure it stays open
                    // so the user can retry.
                    OnCancel();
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
           }, timeOut: 30 * 1000);
        }
        /// <summary>
        /// 配置固定密码请求
        /// </summary>
        private void DoSetFixPwd()
        {
            // This request carries the typed Pwd and Num, so both must be set before Confirm.
            var requestParam = new SetPwdRequest()
            {
                Cmd = "ivmsLogisticsLockSetParam",
                Crc32 = (uint)new Random(DateTime.Now.Millisecond).Next(0, int.MaxValue),
                DevIds = DevId,
                DataInfo = new DataInfoModel()
                {
                    Number = Num,
                    SerialNumber = SerialNum,
                    Pwd = Pwd,
                    SetType = 1,
                    OperType = 1
                }
            };

            // The reply handling matches the dynamic request: status 0 means success.
            _webNetService.WebSocketRequest(requestParam, (result) =>
            {
                var response = JsonConvert.DeserializeObject<JObject>(result);
                var status = response.GetToken<int>("$.status");
                //返回状态信息 0：成功
                if (status == 0)
                {
                    OnCancel();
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
            }, timeOut: 30 * 1000);
        }
        #endregion

        #region Command Method
        /// <summary>
        /// 确认指令回调
        /// </summary>
        private void OnConfirm()
        {
            // FixPwd alone selects the request type; Pwd and Num are ignored when it is false.
            if (FixPwd)
            {
                DoSetFixPwd();
            }
            else
            {
                DoSetDynamicPwd();
            }
        }
        /// <summary>
        /// 取消指令回调
        /// </summary>
        private void OnCancel()
        {
            // Cancel and a successful send both close the dialog through this event, whose payload
            // is an empty string.
            _eventAggregator.GetEvent<CloseSetPwdWindowEvent>().Publish(String.Empty);
        }
        #endregion

        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }
}
