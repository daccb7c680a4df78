/*
 * Changes the current user's password through the network service. Save checks the bound fields,
 * compares the old password with the cached one and the new password with its confirmation, then
 * calls ChangeUsrPwd with a callback and a handle slot. ChangePwdCallback receives the outcome. On
 * success it writes a user log and shows a dialog whose two buttons both switch user; on failure
 * it sets ErrorMsg. In both cases it releases the handle.
 */
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.ComponentModel.DataAnnotations;
using static NewClientWpf.Apis.NetApi;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    ///     修改密码
    /// </summary>
    public class ModifyPwdViewModel : SysSetingBase
    {
      
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable while native code may invoke
        /// it. Each new instance overwrites it with its own ChangePwdCallback.
        /// </summary>
        private static FUNMCMsgCB funmcMsgCb;
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly IUserLogService _userLogService;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// ChangeUsrPwd fills this through ref, and zero means no handle is held. ChangePwdCallback
        /// releases it and resets it to zero.
        /// </summary>
        private int _lpHandle;

        public ModifyPwdViewModel()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            // UserHelper.Instance.CurrentUser must already be set when this view model is
            // constructed.
            CurrentData = new ModifyPwdParamModel(){UserName = UserHelper.Instance.CurrentUser.UserName};
            funmcMsgCb = ChangePwdCallback;
        }

        public ModifyPwdParamModel CurrentData { get; }
        private void ChangePwdCallback(IntPtr pMsg, IntPtr pUsr)
        {   
            // nResult 0 is treated as success; any other value shows ModifyPwdFailed.
            var mC = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (mC.nResult == 0)
            {
                _userLogService.WriteLog((int)UserLogTypeEnum.Edit, (int)LogChildType.ModifyPwd, string.Empty, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, ResourceHelper.FindKey("ModifyPwdHeader") ?? "", _appGlobalData.PcLoginUsrName, null);
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                {
                    Vm = new SimplePopupDialogViewModel(){ 
                        Title = ResourceHelper.FindKey("UserInfoTipTitle"),
                        Message = ResourceHelper.FindKey("ChangePwdTip"),
                        NeedRestart = true,
                       CancelCommand = new DelegateCommand(()=>
                        {
                            // Cancel and confirm publish the same SwitchUserEvent, so either
                            // button leads to switching user.
                            _eventAggregator.GetEvent<SwitchUserEvent>().Publish(null);
                        }),
                        ConfirmCommand = new DelegateCommand(()=>
                        {
                            _eventAggregator.GetEvent<SwitchUserEvent>().Publish(null);
                        })
                    },
                    WindowType = ControlTypeEnum.SimpleDialog
                });
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(()=>ErrorMsg = ResourceHelper.FindKey("ModifyPwdFailed"));
            }

            // Posted through the dispatcher like ErrorMsg. The zero guard and the reset ensure the
            // same handle is released at most once here.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_lpHandle != 0)
                {
                    _networkService.MCReleaseHandle(_lpHandle);
                    _lpHandle = 0;
                }

            });
        }

        public override void Save()
        {
            // Stops before any comparison or network call when the parameter check fails.
            if (!ParamrterCheckPassed(CurrentData))
                return;

            ErrorMsg = string.Empty;
            // Compared with the password cached in UserHelper, so a wrong old password is rejected
            // locally with no network call.
            if (!CurrentData.OldPwd.Equals(UserHelper.Instance.CurrentUsrPwd))
            {
                ErrorMsg = ResourceHelper.FindKey("PwdError");
                return;
            }

            if (!CurrentData.NewPwd.Equals(CurrentData.ConfirmPwd))
            {
                ErrorMsg = ResourceHelper.FindKey("InconsistencyPassword");
                return;
            }

            ErrorMsg = string.Empty;
            // A Success return leaves ErrorMsg empty. The change is then reported in
            // ChangePwdCallback, which also releases the handle written here.
            var result = _networkService.ChangeUsrPwd(CurrentData.OldPwd, CurrentData.NewPwd, this.GetHandle(), funmcMsgCb, ref _lpHandle);
            if (result!=(int)TcpManageStatusCodeEnum.Success)
            {
                ErrorMsg = ResourceHelper.FindKey("ModifyPwdFailed");
            }
        }
    }
}
