/*
 * Manages intercom groups of devices and live voice sessions with them over a websocket service,
 * and keeps a bindable tree of group rows with device child rows in step with the server. Load
 * connects to the server, logs in with the user's session, starts a 15-second heartbeat timer and
 * requests the group list; RefreshGroup retries whichever of those steps has not succeeded. UI
 * commands and aggregator events then build JSON request models, send them through
 * TalkBackNetService.WebSocketRequest, and handle each reply in a callback that checks the reply
 * id and marshals UI changes through DispatcherHelper. While a session runs, microphone chunks
 * from CaptureSound are sent as byte arrays, and bytes pushed by the server go to a SoundPlayer.
 * The shared state is the flags initSuccess and loginResult, the selected row CurrTalkGroupModel,
 * and the lazily created audio objects capSound and play.
 */
using Microsoft.DirectX.DirectSound;
using CommonServiceLocator;
using NewClientWpf.Apis;
using Newtonsoft.Json;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;


namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Most commands act on CurrTalkGroupModel, which may be a group row or a device row, so the
    /// caller must select a row first. Every request method uses _talkbackService, which stays null
    /// until Load has passed its server check, so commands only work after that.
    /// </summary>
    public class TalkBackListViewModel : ObservableBase
    {
        #region Fields
        /// <summary>
        /// Resolved in Init. It publishes tips, system log entries and dialog-close events, and it
        /// carries the create, edit and shell-closing subscriptions.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Keeps the status tip from showing for the first group list received after connecting.
        /// Every later reload, such as one from RefreshGroup, shows the result.
        /// </summary>
        private bool firstShowGetGroup = true;
        /// <summary>
        /// Set true in the socket-open callback of WebSocketInitialize and false in its other two
        /// callbacks. RefreshGroup reads it to choose between rebuilding the connection and only
        /// logging in or reloading.
        /// </summary>
        private bool initSuccess = false;
        /// <summary>
        /// Counts LoadGroup calls. When creating the audio objects fails, the headset tip is shown
        /// only after the first load or while an intercom is active.
        /// </summary>
        private int loadGroupTimes = 0;
        /// <summary>
        /// Resolved from the service locator inside Load. Load subscribes OnPushData to it there,
        /// so that happens once per resolve.
        /// </summary>
        TalkBackNetService _talkbackService;
        /// <summary>
        /// Microphone capture. It is created on first need with the wave format from directWrite,
        /// then restarted on later starts. Stopping a session only stops it and keeps the instance.
        /// </summary>
        CaptureSound capSound = null;

        /// <summary>
        /// Created together with capSound, only to supply the capture wave format.
        /// </summary>
        DirectSoundWrite directWrite = null;

        /// <summary>
        /// Plays audio pushed by the server. It is created lazily in LoadGroup or OnPushData, and
        /// set back to null after it is stopped so that the next use builds a new one.
        /// </summary>
        SoundPlayer play = null;

        #endregion

        /// <summary>
        /// Icon shown for group rows.
        /// </summary>
        string icoPath = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Common/root.bmp";
        /// <summary>
        /// Format string whose {0} takes the device's VehicleIcon. For example, VehicleIcon "3"
        /// gives ".../Img/Map/3_online.bmp". The offline form below works the same way.
        /// </summary>
        string icoOnlinePath = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp";
        string icoOfflinePath = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp";
        /// <summary>
        /// Heartbeat timer created by InitTimer after a successful login.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Window handle passed to every SoundPlayer, so the view must set it before any audio is
        /// played.
        /// </summary>
        public IntPtr WinHandle { get; set; }

        /// <summary>
        /// The row most recently selected, right-clicked or double-clicked. Group commands read its
        /// GroupId and GroupText, and device commands read its DevID.
        /// </summary>
        public TalkBackGroupDataModel CurrTalkGroupModel { get; set; }
        /// <summary>
        /// Load treats a talkback server equal to this loopback address as not configured.
        /// </summary>
        string localIp = "127.0.0.1";
        #region Contructor
        /// <summary>
        /// All setup is done in Init, so the connection is not opened until the view raises
        /// LoadedCommand.
        /// </summary>
        public TalkBackListViewModel()
        {
            Init();
        }

        /// <summary>
        /// Fires every 15000 ms with AutoReset on, so TimerUp repeats until the process ends. It is
        /// called after each successful login, from Load or from RefreshGroup.
        /// </summary>
        private void InitTimer()
        {
            int intreval = 15000;
            timer = new Timer(intreval);

            //设置是执行一次（false）还是一直执行(true)    
            timer.AutoReset = true;

            //是否执行System.Timers.Timer.Elapsed事件    
            timer.Enabled = true;

            //绑定Elapsed()事件处理器.  
            timer.Elapsed -= TimerUp;
            timer.Elapsed += TimerUp;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The setting is read on every tick, so a value other than
        /// "1" skips the heartbeat without stopping the timer.
        /// </summary>
        private void TimerUp(object sender, ElapsedEventArgs e)
        {
            if (_appSettingService.GetAppSettingByKey("TackBackServer") == "1")
            {
                SendHeartbeat();
            }
        }

        /// <summary>
        /// Supplies the "TackBackServer" switch that both Load and TimerUp check.
        /// </summary>
        IAppSettingService _appSettingService;
        /// <summary>
        /// The services are resolved first because Subscribe needs _eventAggregator. The collection
        /// is created before any reply callback can add rows to it.
        /// </summary>
        private void Init()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            TalkBackGroups = new ObservableCollection<TalkBackGroupDataModel>();

            Subscribe();
            InitCmd();
        }

        /// <summary>
        /// Sets up the commands the view binds to. Loading and group refresh go through Load and
        /// RefreshGroup; the rest act on the selection or the checked rows.
        /// </summary>
        private void InitCmd()
        {
            #region command

            LoadedCommand = new DelegateCommand(Load);
            // The selection commands only change CurrTalkGroupModel. A null argument keeps the
            // previous selection, so commands can still act on it.
            GroupSelectedCommand = new DelegateCommand<TalkBackGroupDataModel>((TalkBackGroupDataModel data) =>
            {
                if (data != null)
                {
                    CurrTalkGroupModel = data;
                }
            });

            MouseRightCmd = new DelegateCommand<TalkBackGroupDataModel>((TalkBackGroupDataModel data) =>
            {
                if (data != null)
                {
                    CurrTalkGroupModel = data;
                }
            });
            // Double-click updates the selection in the same way.
            MouseDbClcikCommand = new DelegateCommand<TalkBackGroupDataModel>((TalkBackGroupDataModel data) =>
            {
                if (data != null)
                {
                    CurrTalkGroupModel = data;
                }
                if (CurrTalkGroupModel != null)
                {
                    var childCount = CurrTalkGroupModel.Childs.Count;
                }
            });
            // These use the Action-based DelegateCommand, so AddDevGroup and DeleteDevGroup
            // resolve to the parameterless overloads that open the dialog, not to the
            // ModifygroupModel overloads used by the edit event.
            AddDevCommand = new DelegateCommand(AddDevGroup);
            RemoveDevCommand = new DelegateCommand(DeleteDevGroup);
            DeleteGroupCommand = new DelegateCommand(DeleteGroup);
            StartTalkBackCommand = new DelegateCommand(StartTalkBack);
            StopTalkBackCommand = new DelegateCommand(StopTalkBack);
            OpendevicesCommand = new DelegateCommand(Opendevices);
            MutedevicesCommand = new DelegateCommand(Mutedevices);
            ClosedevicesCommand = new DelegateCommand(CloseDevices);
            RefreshGroupCommand = new DelegateCommand(RefreshGroup);
            DeleteGroupsCommand = new DelegateCommand(DeleteGroups);
            AddGroupCommand = new DelegateCommand(AddGroup);

            #endregion

        }


        /// <summary>
        /// Lets Load run the connection setup only once. RefreshGroup sets it back to true before
        /// calling Load again.
        /// </summary>
        bool isFirstLoad = true;
        /// <summary>
        /// Resolves the service and hooks the audio push handler. If the talkback switch is on, it
        /// opens the websocket and chains login, heartbeat timer and group load from the open
        /// callback.
        /// </summary>
        private void Load()
        {
            // Setup is skipped when no server address is known or when it is the loopback address.
            // isFirstLoad then stays true, so a later call can still try.
            if (isFirstLoad && !string.IsNullOrEmpty(UserHelper.Instance.CurrentUser.TalkBackServer) && UserHelper.Instance.CurrentUser.TalkBackServer != localIp)
            {
                isFirstLoad = false;
                _talkbackService = ServiceLocator.Current.GetInstance<TalkBackNetService>();
                _talkbackService.OnPushMessage += OnPushData;
                // The server address is already known to be non-empty here, so in practice this
                // only stops when the port is 0. isFirstLoad has already been cleared, so only
                // RefreshGroup can retry.
                if (string.IsNullOrEmpty(UserHelper.Instance.CurrentUser.TalkBackServer) || UserHelper.Instance.CurrentUser.TalkBackPort == 0)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_IPAndPortOfIntercomServerNotObtained"));
                    return;
                }
                // With the setting off, the service is resolved and hooked but no connection is
                // opened, and initSuccess stays false.
                if (_appSettingService.GetAppSettingByKey("TackBackServer") == "1")
                {
                    // Arguments are host, port cast from its stored type, a false flag, a callback
                    // run once the socket opens, a second callback that marks the connection lost
                    // and logs a login failure, and WebsocketInitializeFailed.
                    _talkbackService.WebSocketInitialize(UserHelper.Instance.CurrentUser.TalkBackServer, (int)UserHelper.Instance.CurrentUser.TalkBackPort, false, () =>
                    {
                        initSuccess = true;
                        // The heartbeat timer and the group load start only after the login reply
                        // reports success. A failed login is only logged, and RefreshGroup can
                        // retry it later.
                        Login((b) =>
                        {//login
                            loginResult = b;
                            if (b)
                            {
                                #region 对讲登陆成功 心跳初始化
                                _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel { EventTime = DateTime.Now, EventContent = ResourceHelper.FindKey("TalkBack_TalkBackServerLoginSuccess") });

                                InitTimer();

                                #endregion
                                LoadGroup();
                            }
                            else
                            {
                                _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel { EventTime = DateTime.Now, EventContent = ResourceHelper.FindKey("TalkBack_TalkBackServerLoginFail") });
                            }
                        });
                    }, () =>
                    {
                        initSuccess = false;
                        _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel { EventTime = DateTime.Now, EventContent = ResourceHelper.FindKey("TalkBack_TalkBackServerLoginFail") });
                    }, WebsocketInitializeFailed);
                }
            }
        }

        /// <summary>
        /// Clearing initSuccess makes the next RefreshGroup rebuild the connection instead of only
        /// logging in again.
        /// </summary>
        private void WebsocketInitializeFailed()
        {
            initSuccess = false;
            ShowTip(ResourceHelper.FindKey("TalkBack_TalkBackServerInitFail"));
        }
        /// <summary>
        /// Maps a server status code to a localized message key and shows it after the operation
        /// name. For example, ShowMsg(FAILED, "Delete group") shows "Delete group " followed by the
        /// text for TalkBack_Failed. A code that matches no case leaves the key empty. detailMsg is
        /// not used in the text.
        /// </summary>
        private void ShowMsg(int ErrorCode, string message = "", string detailMsg = "")
        {
            string retMsg = string.Empty;

            switch (ErrorCode)
            {
                case TalkBackErrorCode.SUCCESS:
                    retMsg = "TalkBack_Success";
                    break;

                case TalkBackErrorCode.FAILED:
                    retMsg = "TalkBack_Failed";
                    break;

                case TalkBackErrorCode.ERR_NEWMEMORY:
                    retMsg = "TalkBack_Err_NewMemory";
                    break;
                case TalkBackErrorCode.ERR_PARAM:
                    retMsg = "TalkBack_Err_Param";
                    break;
                case TalkBackErrorCode.ERR_SVR_DB:
                    retMsg = "TalkBack_Err_SvrDB";
                    break;
                case TalkBackErrorCode.ERR_TIME_OUT:
                    retMsg = "TalkBack_Err_TimeOut";
                    break;
                case TalkBackErrorCode.ERR_SESSION_INVALID:
                    retMsg = "TalkBack_Err_SessionInvalid";
                    break;
                case TalkBackErrorCode.ERR_REQUEST_INFO_FAILED:
                    retMsg = "TalkBack_Err_RequestInfoFailed";
                    break;
                case TalkBackErrorCode.ERR_GROUP_NAME_CONFLICT:
                    retMsg = "TalkBack_Err_GroupNameConflict";
                    break;
                case TalkBackErrorCode.ERR_DEV_CNT_SUCCESS:
                    retMsg = "TalkBack_Err_DevCntSuccess";
                    break;
                case TalkBackErrorCode.ERR_DEV_CNT_FAILED:
                    retMsg = "TalkBack_Err_DevCntFailed";
                    break;
                case TalkBackErrorCode.ERR_DEV_DIS_ONLINE:
                    retMsg = "TalkBack_Err_DevDisOnlin";
                    break;
                case TalkBackErrorCode.ERR_DEV_FINISHED:
                    retMsg = "TalkBack_Err_DevFinished";
                    break;
                case TalkBackErrorCode.ERR_INTERCOM_NOW:
                    retMsg = "TalkBack_Err_InterComNow";
                    break;
                case TalkBackErrorCode.ERR_LOGIN_REPEATED:
                    retMsg = "TalkBack_Err_LoginRepeate";
                    break;
                case TalkBackErrorCode.ERR_LOGIN_KICKED:
                    retMsg = "TalkBack_Err_LoginKicked";
                    break;
                case TalkBackErrorCode.ERR_LOGIN_CLIENT_FULL:
                    retMsg = "TalkBack_Err_LoginClientFull";
                    break;
            }

            ShowTip(message + " " + ResourceHelper.FindKey(retMsg) + " ");
        }


        /// <summary>
        /// Sends the text to whatever shows tip windows through ShowTipEvent.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// Set by each login reply. It gates group creation, audio upload, heartbeats and logout on
        /// close.
        /// </summary>
        bool loginResult = false;
        /// <summary>
        /// Sends "userlogin" with the current session, reconnect 0 and compress 0. The callback
        /// gets true only for a Userlogin reply with SUCCESS, and false for a Userlogin reply with
        /// any other status or when the request fails. A reply with a different id calls nothing.
        /// </summary>
        private void Login(Action<bool> actionResult)
        {
            TalkBackLoginModel model = new TalkBackLoginModel();
            model.Cmd = "userlogin";
            model.Session = UserHelper.Instance.CurrentUser.Session;
            model.Reconnect = 0;
            model.Compress = 0;
            _talkbackService.WebSocketRequest(model, (p) =>
             {
                 var response = JsonHelper.DeserializeJsonToObject<TalkBackResultModel>(p);
                 if (response.Status != TalkBackErrorCode.SUCCESS && response.Replyid == ReplyType.Userlogin)
                 {
                     actionResult?.Invoke(false);
                     return;
                 }
                 if (response.Status == TalkBackErrorCode.SUCCESS && response.Replyid == ReplyType.Userlogin)
                 {
                     actionResult?.Invoke(true);
                 }
             }, () =>
              {
                  actionResult?.Invoke(false);
              });
        }


        /// <summary>
        /// Requests the group list and rebuilds TalkBackGroups from it. It then restores the
        /// intercom state the server reports and makes sure the capture and playback objects exist.
        /// </summary>
        private void LoadGroup()
        {
            loadGroupTimes++;
            GetGroupInfo model = new GetGroupInfo();
            model.Cmd = "getgroupinfo";
            model.Session = UserHelper.Instance.CurrentUser.Session;
            _talkbackService.WebSocketRequest(model, (p) =>
            {
                var response = JsonHelper.DeserializeJsonToObject<TalkBackGroupResultModel>(p);
                // Replies with any other id are ignored, so the list is not touched.
                if (response.Replyid == ReplyType.Getgroupinfo)
                {
                    // The reply arrives off the UI thread, so the whole rebuild of the bound
                    // collection is marshalled onto the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // The list is cleared before rebuilding, so rows are replaced, not merged,
                        // and the old CurrTalkGroupModel no longer belongs to the list.
                        TalkBackGroups.Clear();
                        if (!firstShowGetGroup)
                        {
                            ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_GetGroup"), string.Empty);
                        }
                        firstShowGetGroup = false;
                        // An empty group list leaves the tree empty but still creates the player
                        // below.
                        if (response.Data.Count > 0)
                        {
                            foreach (var item in response.Data)
                            {
                                string[] ids;
                                // Devidnos is a comma-separated id list. "d1,d2" gives two ids and
                                // "d1" gives one.
                                if (item.Devidnos.Contains(","))
                                {
                                    ids = item.Devidnos.Split(',');
                                }
                                else
                                {
                                    ids = new string[1] { item.Devidnos };
                                }
                                ObservableCollection<TalkBackGroupDataModel> childs = new ObservableCollection<TalkBackGroupDataModel>();

                                foreach (var devid in ids)
                                {
                                    // Ids that DeviceManager does not know are left out of the
                                    // child rows.
                                    var device = DeviceManager.Instance.GetDevice(devid);
                                    if (device != null)
                                    {
                                        var dev_ico_path = string.Format(icoOnlinePath, device.VehicleIcon);
                                        // Only IOnline 0 selects the offline icon; any other value
                                        // is shown as online.
                                        if (device.IOnline == 0)
                                        {
                                            dev_ico_path = string.Format(icoOfflinePath, device.VehicleIcon);
                                        }
                                        childs.Add(new TalkBackGroupDataModel()
                                        {
                                            Name = device.DevName,
                                            DevID = device.DevID,
                                            Text = device.DevName,
                                            Icon = dev_ico_path,
                                            GroupId = item.Groupid
                                        });
                                    }

                                }
                                this.TalkBackGroups.Add(
                                    new TalkBackGroupDataModel()
                                    {
                                        Text = item.Groupname,
                                        GroupId = item.Groupid,
                                        Name = item.Groupname,
                                        GroupText = item.Groupname,
                                        Childs = childs,
                                        Icon = icoPath

                                    });
                            }
                            // A nonzero Intercomid names the group whose intercom is running on
                            // the server, so its row and device rows are marked as talking.
                            if (response.Intercomid != 0)
                            {
                                Dictionary<string, int> dicTalks = new Dictionary<string, int>();
                                // Intercomdev and Devmutestatus are parallel comma lists matched
                                // by position. For example, "d1,d2" with "1,0" gives d1→1 and
                                // d2→0.
                                if (!string.IsNullOrEmpty(response.Intercomdev) && !string.IsNullOrEmpty(response.Devmutestatus))
                                {
                                    if (response.Intercomdev.Contains(","))
                                    {
                                        var devs = response.Intercomdev.Split(',');
                                        var status = response.Devmutestatus.Split(',');
                                        for (int i = 0; i < devs.Length; i++)
                                        {
                                            dicTalks.Add(devs[i], Convert.ToInt32(status[i]));
                                        }
                                    }
                                    else
                                    {
                                        dicTalks.Add(response.Intercomdev, Convert.ToInt32(response.Devmutestatus));
                                    }
                                }

                                foreach (var item in this.TalkBackGroups)
                                {
                                    if (item.GroupId == response.Intercomid)
                                    {
                                        item.IsTalking = true;
                                        item.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                                        #region 设备对讲状态
                                        if (dicTalks.Count != 0)
                                        {
                                            foreach (var dev in item.Childs)
                                            {
                                                // Starts at 2 but is overwritten by TryGetValue,
                                                // because only ids found in the map reach that call.
                                                var status = 2;
                                                if (dicTalks.ContainsKey(dev.DevID))
                                                {
                                                    dicTalks.TryGetValue(dev.DevID, out status);
                                                    // Status 1 clears a device's talking state. Any
                                                    // other status marks it talking, but only while
                                                    // DeviceManager reports it online (IOnline 1);
                                                    // otherwise the device is shown idle.
                                                    if (status == 1)
                                                    {
                                                        dev.IsTalking = false;
                                                        dev.TalkBackDes = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        dev.IsTalking = true;
                                                        if (DeviceManager.Instance.GetDevice(dev.DevID)?.IOnline == 1)
                                                        {
                                                            dev.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                                                        }
                                                        else
                                                        {
                                                            dev.TalkBackDes = string.Empty;
                                                            dev.IsTalking = false;
                                                        }
                                                    }
                                                }
                                            }
                                            // Restarts microphone capture so that audio for the
                                            // running intercom is uploaded again. The first time,
                                            // the capture object is created and its BufferData
                                            // handler attached, with -= first so the handler is
                                            // never attached twice.
                                            try
                                            {
                                                if (capSound == null)
                                                {
                                                    directWrite = new DirectSoundWrite();
                                                    capSound = new CaptureSound(directWrite.CreateWaveFormat());
                                                    capSound.BufferData -= BufferData;
                                                    capSound.BufferData += BufferData;
                                                    capSound.Start();
                                                }
                                                else {
                                                    capSound.Start();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Creating or starting the audio device threw,
                                                // usually because no microphone is present. The
                                                // headset tip is shown only after the first load or
                                                // while an intercom is active.
                                                if (loadGroupTimes > 1 || response.Intercomid > 0)
                                                {
                                                    ShowTip(ResourceHelper.FindKey("TalkBack_PlugInHeadphonesAndMic"));
                                                }
                                            }

                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        // Creates the player once, whether or not an intercom is running, so
                        // pushed audio can be played later. It stays until a stop or mute sets it
                        // back to null.
                        try
                        {
                            if (play == null)
                            {

                                play = new SoundPlayer(WinHandle, DirectSoundManager.DefaultFormat);
                            }
                        }
                        catch (Exception)
                        {
                            if (loadGroupTimes > 1 || response.Intercomid > 0)
                            {
                                ShowTip(ResourceHelper.FindKey("TalkBack_PlugInHeadphonesAndMic"));
                            }
                        }
                    });
                }
            }, () =>
             {
                 CommonHelper.LogDebug("loadGroup reconnect failed.");
             });
        }

        /// <summary>
        /// Reached from EditTalkBackGroupEvent with a ModifygroupModel built for adding devices.
        /// </summary>
        private void AddDevGroup(ModifygroupModel model)
        {
            EditDevGroup(model, true);
        }
        /// <summary>
        /// The removal counterpart; isAdd defaults to false.
        /// </summary>
        private void DeleteDevGroup(ModifygroupModel model)
        {
            EditDevGroup(model);
        }

        /// <summary>
        /// Sends a "modifygroup" request. On success, it rebuilds the group's child rows locally
        /// from the current children plus or minus the ids in model.Devidnos, so the tree changes
        /// without a full reload.
        /// </summary>
        private void EditDevGroup(ModifygroupModel model, bool isAdd = false)
        {
            _talkbackService.WebSocketRequest(model, (p) =>
            {
                var response = JsonHelper.DeserializeJsonToObject<TalkBackResultModel>(p);
                // A reply with another id is dropped silently; only Modifygroup replies update the
                // tree.
                if (response.Replyid == ReplyType.Modifygroup)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // The tip is shown for every status; the tree is changed only on SUCCESS.
                        if (isAdd)
                        {
                            ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_AddDevice"), response.Message);
                        }
                        else
                        {
                            ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_RemoveGroupDev"), response.Message);
                        }
                        if (response.Status == TalkBackErrorCode.SUCCESS)
                        {
                            List<DeviceModel> addInfo = new List<DeviceModel>();
                            // This splits the changed ids the same way as the group load. A single
                            // id unknown to DeviceManager is left out, like unknown ids in a list.
                            if (model.Devidnos.Contains(","))
                            {
                                var devs = model.Devidnos.Split(',');
                                foreach (var devid in devs)
                                {
                                    var temp = DeviceManager.Instance.GetDevice(devid);
                                    if (temp != null)
                                    {
                                        addInfo.Add(temp);
                                    }

                                }
                            }
                            else if (!string.IsNullOrEmpty(model.Devidnos))
                            {
                                var dev = DeviceManager.Instance.GetDevice(model.Devidnos);
                                if (dev != null)
                                {
                                    addInfo.Add(dev);
                                }
                            }

                            ObservableCollection<TalkBackGroupDataModel> childs = new ObservableCollection<TalkBackGroupDataModel>();

                            List<DeviceModel> alldevs = new List<DeviceModel>();
                            // The base list comes from CurrTalkGroupModel, not from the row
                            // matching model.Groupid, so the edited group must be the current
                            // selection. Each row's talk state is copied onto the DeviceModel for
                            // its id so the rebuilt rows keep it.
                            if (CurrTalkGroupModel.Childs.Count > 0)
                            {
                                foreach (var item in CurrTalkGroupModel.Childs)
                                {
                                    DeviceModel temp = DeviceManager.Instance.GetDevice(item.DevID);
                                    temp.IsTalking = item.IsTalking;
                                    temp.TalkDes = item.TalkBackDes;
                                    alldevs.Add(temp);
                                }
                            }


                            // Adding merges by DevID without duplicates. With current {a,b} and
                            // added {b,c}, the result is {a,b,c}.
                            if (isAdd)
                            {
                                foreach (var item in addInfo)
                                {
                                    if (alldevs.Find(x => x.DevID == item.DevID) == null)
                                    {
                                        alldevs.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // Removing drops each matched DevID. With current {a,b,c} and
                                // removed {b,x}, the result is {a,c}; x is ignored.
                                if (addInfo != null && addInfo.Count > 0)
                                {
                                    foreach (var item in addInfo)
                                    {
                                        DeviceModel temp = alldevs.Find(x => x.DevID == item.DevID);
                                        if (temp != null)
                                        {
                                            alldevs.Remove(temp);
                                        }
                                    }
                                }

                            }

                            // Rebuilt rows get the current online or offline icon and the carried
                            // talk state.
                            foreach (var item in alldevs)
                            {
                                var dev_ico_path = string.Format(icoOnlinePath, item.VehicleIcon);
                                if (item.IOnline == 0)
                                {
                                    dev_ico_path = string.Format(icoOfflinePath, item.VehicleIcon);
                                }
                                childs.Add(new TalkBackGroupDataModel()
                                {
                                    Name = item.DevName,
                                    DevID = item.DevID,
                                    Text = item.DevName,
                                    Icon = dev_ico_path,
                                    IsTalking = item.IsTalking,
                                    TalkBackDes = item.TalkDes
                                });
                            }
                            // Replaces the name and the whole Childs collection on the row whose
                            // GroupId matches. Child rows that were not in the edit lose their
                            // IsChecked state because they are new objects.
                            foreach (var item in this.TalkBackGroups)
                            {
                                if (item.GroupId == model.Groupid)
                                {
                                    item.Name = model.Groupname;
                                    item.Text = model.Groupname;
                                    item.Childs = childs;
                                }
                            }
                        }
                    });
                }
            }, () =>
            {
                CommonHelper.LogDebug("Editgroup reconnect failed.");
            });
        }

        /// <summary>
        /// Sends "creategroup". On success it closes the add dialog and appends a group row with
        /// the id the server returned. The tip is shown from the reply thread, before anything is
        /// dispatched to the UI.
        /// </summary>
        private void Creategroup(TalkBackCreateGroupModel model)
        {
            _talkbackService.WebSocketRequest(model, (p) =>
            {
                var response = JsonHelper.DeserializeJsonToObject<CreateGroupResultModel>(p);
                if (response.Replyid == ReplyType.Creategroup)
                {
                    ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_CreatGroup"), response.Message);
                    if (response.Status == TalkBackErrorCode.SUCCESS)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // Publishing 0 closes the add-group dialog.
                            _eventAggregator.GetEvent<CloseAddTalkBackGroupEvent>().Publish(0);
                            //add group
                            List<DeviceModel> addInfo = new List<DeviceModel>();
                            if (model.Devidnos.Contains(","))
                            {
                                var devs = model.Devidnos.Split(',');
                                foreach (var devid in devs)
                                {
                                    var temp = DeviceManager.Instance.GetDevice(devid);
                                    if (temp != null)
                                    {
                                        addInfo.Add(temp);
                                    }

                                }
                            }
                            else
                            {
                                // A single id unknown to DeviceManager is left out of the group.
                                var dev = DeviceManager.Instance.GetDevice(model.Devidnos);
                                if (dev != null)
                                {
                                    addInfo.Add(dev);
                                }
                            }

                            ObservableCollection<TalkBackGroupDataModel> childs = new ObservableCollection<TalkBackGroupDataModel>();

                            foreach (var item in addInfo)
                            {
                                var dev_ico_path = string.Format(icoOnlinePath, item.VehicleIcon);
                                if (item.IOnline == 0)
                                {
                                    dev_ico_path = string.Format(icoOfflinePath, item.VehicleIcon);
                                }
                                childs.Add(new TalkBackGroupDataModel()
                                {
                                    Name = item.DevName,
                                    DevID = item.DevID,
                                    Text = item.DevName,
                                    Icon = dev_ico_path,
                                    IsTalking = false,
                                    TalkBackDes = string.Empty,
                                    GroupId = response.data.Groupid
                                });
                            }
                            // New groups are appended at the end of the list with every device
                            // idle.
                            TalkBackGroupDataModel tempAddInfo =
                             new TalkBackGroupDataModel()
                             {
                                 Text = model.Groupname,
                                 GroupId = response.data.Groupid,
                                 Name = model.Groupname,
                                 GroupText = model.Groupname,
                                 Childs = childs,
                                 Icon = icoPath

                             };
                            TalkBackGroups.Add(tempAddInfo);
                        });
                    }
                }
            }, () =>
             {
                 CommonHelper.LogDebug("Creategroup reconnect failed.");
             });
        }

        /// <summary>
        /// Creating a group needs a logged-in session; otherwise the user is told to refresh the
        /// groups, which retries the login.
        /// </summary>
        private void AddGroup()
        {
            if (loginResult)
            {
                // A null view model and an empty id list open the dialog for a new group. Its
                // result comes back through AddTalkBackGroupEvent and then goes to Creategroup.
                AddTalkBackGroup wnd = new AddTalkBackGroup(null, "");
                wnd.ShowDialog();
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_PleaseRefreshGroupTryAgain"));
            }

        }

        /// <summary>
        /// Opens the dialog in AddDev mode with the group's current child ids joined by commas, for
        /// example "d1,d2", or an empty string when the group has no devices.
        /// </summary>
        private void AddDevGroup()
        {
            if (CurrTalkGroupModel != null)
            {

                string devids = string.Empty;
                List<string> list = new List<string>();
                foreach (var item in CurrTalkGroupModel.Childs)
                {
                    list.Add(item.DevID);
                }
                if (list.Count > 0)
                {
                    devids = string.Join(",", list);
                }
                AddTalkBackGroup wnd = new AddTalkBackGroup(new AddTalkBackGroupViewModel(OperatorTalkBackGroup.AddDev, devids)
                {
                    Name = CurrTalkGroupModel.GroupText,
                    GroupId = CurrTalkGroupModel.GroupId,
                    DevIds = devids
                }, devids);
                wnd.ShowDialog();
            }
        }
        /// <summary>
        /// Refuses while the group is talking. It opens the dialog in DeleteDev mode with the ids
        /// of every known device that is not in the group; the group's own ids are left out of that
        /// string.
        /// </summary>
        private void DeleteDevGroup()
        {
            if (CurrTalkGroupModel != null)
            {
                if (CurrTalkGroupModel.IsTalking)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_StopTalkBackFirst"));
                    return;
                }
                string devids = string.Empty;

                List<string> selctedIds = new List<string>();
                foreach (var item in CurrTalkGroupModel.Childs)
                {
                    selctedIds.Add(item.DevID);
                }
                List<string> list = new List<string>();
                foreach (var item in DeviceManager.Instance.GetAllDevice())
                {
                    if (!selctedIds.Contains(item.DevID))
                    {
                        list.Add(item.DevID);
                    }
                }
                if (list.Count > 0)
                {
                    devids = string.Join(",", list);
                }
                AddTalkBackGroup wnd = new AddTalkBackGroup(new AddTalkBackGroupViewModel(OperatorTalkBackGroup.DeleteDev, devids)
                {
                    Name = CurrTalkGroupModel.GroupText,
                    GroupId = CurrTalkGroupModel.GroupId,
                    DevIds = devids
                }, devids);
                wnd.ShowDialog();
            }
        }
        /// <summary>
        /// Deletes every checked group in one request. If any group is talking, the whole operation
        /// stops before anything is removed.
        /// </summary>
        private void DeleteGroups()
        {
            List<GroupsModel> groups = new List<GroupsModel>();
            List<TalkBackGroupDataModel> needToRemove = new List<TalkBackGroupDataModel>();
            foreach (var item in this.TalkBackGroups)
            {
                if (item.IsTalking)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_StopTalkBackFirst"));
                    return;
                }
                if (item.IsChecked)
                {
                    needToRemove.Add(item);
                    groups.Add(new GroupsModel { Id = item.GroupId, Name = item.GroupText });
                }
            }
            // With no checked group nothing is sent and the user is asked to check one.
            if (groups.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_PleaseCheckGroup"));
                return;
            }
            // Rows are removed locally before the request is sent. A failed reply only shows a tip
            // and does not restore them.
            foreach (var item in needToRemove)
            {
                if (this.TalkBackGroups.Contains(item))
                {
                    this.TalkBackGroups.Remove(item);
                }
            }
            DeleteGroupModel model = new DeleteGroupModel { Cmd = "deletegroup", Group = groups, Session = UserHelper.Instance.CurrentUser.Session };
            _talkbackService.WebSocketRequest(model, (p) =>
            {
                var response = JsonHelper.DeserializeJsonToObject<DeleteGroupResultModel>(p);
                if (response.Replyid == ReplyType.Deletegroup)
                {
                    ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_DeleteGroup"), response.Message);
                }
            }, () =>
             {
                 CommonHelper.LogDebug("DeleteGroup reconnect failed.");
             });
        }

        /// <summary>
        /// Deletes only the selected group, removing its row on the UI thread before the request is
        /// sent. Like DeleteGroups, a failed reply only shows a tip.
        /// </summary>
        private void DeleteGroup()
        {
            if (CurrTalkGroupModel != null)
            {
                if (CurrTalkGroupModel.IsTalking)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_StopTalkBackFirst"));
                    return;
                }
                List<GroupsModel> groups = new List<GroupsModel>();
                groups.Add(new GroupsModel { Id = CurrTalkGroupModel.GroupId, Name = CurrTalkGroupModel.GroupText });

                DeleteGroupModel model = new DeleteGroupModel
                {
                    Cmd = "deletegroup",
                    Group = groups,
                    Session = UserHelper.Instance.CurrentUser.Session
                };
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (this.TalkBackGroups.Contains(this.CurrTalkGroupModel))
                    {
                        this.TalkBackGroups.Remove(this.CurrTalkGroupModel);
                    }
                });
                _talkbackService.WebSocketRequest(model, (p) =>
                {
                    var response = JsonHelper.DeserializeJsonToObject<DeleteGroupResultModel>(p);
                    if (response.Replyid == ReplyType.Deletegroup)
                    {
                        ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_DeleteGroup"), response.Message);
                    }
                }, () =>
                 {
                     CommonHelper.LogDebug("DeleteGroup reconnect failed.");
                 });
            }
        }
        /// <summary>
        /// Starts an intercom with the group's checked, online devices. Between 1 and 8 devices
        /// must qualify, so 9 checked online devices give the limit tip and nothing is sent.
        /// </summary>
        private void StatrTalkBackByGroup(TalkBackGroupDataModel groupModel)
        {
            if (groupModel != null && groupModel.Childs.Count > 0)
            {
                string devids = string.Empty;
                List<string> list = new List<string>();
                foreach (var item in groupModel.Childs)
                {
                    // Checked devices that are offline are skipped silently, so they do not count
                    // toward either limit.
                    if (item.IsChecked && DeviceManager.Instance.GetDevice(item.DevID).IOnline == 1)
                    {
                        list.Add(item.DevID);
                    }
                }
                if (list.Count == 0)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_PleaseCheckedDev"));
                    return;
                }
                if (list.Count > 8)
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_DeviceNumberNotGreaterThan8"));
                    return;
                }
                devids = string.Join(",", list);
                StartIntercomModel model = new StartIntercomModel { Cmd = "startintercom", Devidnos = devids, Groupid = groupModel.GroupId, Session = UserHelper.Instance.CurrentUser.Session };
                _talkbackService.WebSocketRequest(model, (p) =>
                {
                    var response = JsonHelper.DeserializeJsonToObject<StartIntercomResultModel>(p);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // On success, the first session creates capture and subscribes
                        // HasMicPhone, which marks the group as talking once the microphone check
                        // reports back. Later sessions mark it talking at once and restart the
                        // existing capture.
                        if (response.Status == TalkBackErrorCode.SUCCESS)
                        {
                            if (capSound == null)
                            {
                                directWrite = new DirectSoundWrite();
                                capSound = new CaptureSound(directWrite.CreateWaveFormat());
                                capSound.OnHasMicrophone += HasMicPhone;
                                capSound.BufferData -= BufferData;
                                capSound.BufferData += BufferData;
                                capSound.Start();
                            }
                            else
                            {
                                SetTalking(groupModel);
                                capSound.Start();
                            }
                        }
                        else
                        {
                            ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_StartTalkBack"), response.Message);
                        }
                    });

                }, () =>
                 {
                     CommonHelper.LogDebug("reconnect failed.");
                 });
            }
        }

        /// <summary>
        /// Callback from the first capture start. Without a microphone it stops the session for the
        /// selected group without a stop tip and tells the user to plug one in. Otherwise it marks
        /// the group as talking and shows the start result with code 0.
        /// </summary>
        private void HasMicPhone(bool b)
        {
            if (!b)
            {
                StopTalkBackByGroup(CurrTalkGroupModel, null, false);
                ShowTip(ResourceHelper.FindKey("TalkBack_PlugInHeadphonesAndMic"));
            }
            else
            {
                SetTalking(CurrTalkGroupModel);
                ShowMsg(0, ResourceHelper.FindKey("TalkBack_StartTalkBack"), string.Empty);
            }
        }


        /// <summary>
        /// Marks the group and only its checked, online children as talking. These are the same
        /// devices StatrTalkBackByGroup sent, so the display matches the request.
        /// </summary>
        private void SetTalking(TalkBackGroupDataModel groupModel)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                groupModel.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                groupModel.IsTalking = true;
                foreach (var chlid in groupModel.Childs)
                {
                    if (chlid.IsChecked && DeviceManager.Instance.GetDevice(chlid.DevID).IOnline == 1)
                    {
                        chlid.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                        chlid.IsTalking = true;
                    }
                }
            });
        }
        /// <summary>
        /// Only one group can talk at a time. If any row is already marked talking, the start is
        /// refused with a tip.
        /// </summary>
        private void StartTalkBack()
        {
            var curTalkselected = false;
            foreach (var item in this.TalkBackGroups)
            {
                if (item.IsTalking)
                {
                    curTalkselected = true;
                }
            }
            if (!curTalkselected)
            {
                StatrTalkBackByGroup(CurrTalkGroupModel);
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_PleaseCloseTalking"));
            }
        }

        /// <summary>
        /// Sends "stopintercom" for the group. On SUCCESS it clears the talking state of the group
        /// and all its children, tells finishAction, and stops capture and playback on background
        /// tasks. Groups with no children are ignored, and finishAction is then never called.
        /// </summary>
        private void StopTalkBackByGroup(TalkBackGroupDataModel groupModel, Action<bool> finishAction = null, bool showTip = true)
        {
            if (groupModel != null && groupModel.Childs.Count > 0)
            {
                StopIntercomModel model = new StopIntercomModel { Cmd = "stopintercom", Groupid = groupModel.GroupId, Session = UserHelper.Instance.CurrentUser.Session };
                _talkbackService.WebSocketRequest(model, (p) =>
                {
                    var response = JsonHelper.DeserializeJsonToObject<TalkBackResultModel>(p);
                    if (response.Replyid == ReplyType.Stopintercom)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // showTip is false when HasMicPhone stops the session, because it
                            // shows its own headset tip.
                            if (showTip)
                            {
                                ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_StopTalkBack"), response.Message);
                            }
                            if (response.Status == TalkBackErrorCode.SUCCESS)
                            {
                                groupModel.TalkBackDes = string.Empty;
                                groupModel.IsTalking = false;

                                foreach (var chlid in groupModel.Childs)
                                {
                                    chlid.TalkBackDes = string.Empty;
                                    chlid.IsTalking = false;
                                }
                                finishAction?.Invoke(true);
                                // Capture is only stopped, so the same instance is restarted by
                                // the next start or reload.
                                if (capSound != null)
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        capSound.Stop();
                                    });
                                }
                                // The player is cleared after stopping, so the next push or reload
                                // creates a new one.
                                if (play != null)
                                {
                                    Task.Factory.StartNew(() =>
                                    {
                                        play.Stop();
                                        play = null;
                                    });
                                }
                            }
                            else
                            {
                                finishAction?.Invoke(false);
                            }
                        });
                    }
                }, () =>
                 {
                     CommonHelper.LogDebug("StopIntercom reconnect failed.");
                 });
            }
        }

        /// <summary>
        /// Stops the intercom of the selected row, with the default tip and no completion callback.
        /// </summary>
        private void StopTalkBack()
        {
            StopTalkBackByGroup(CurrTalkGroupModel);
        }

        /// <summary>
        /// Handler for audio the service pushes. It creates the player if none exists; otherwise it
        /// writes the bytes to the existing player.
        /// </summary>
        private void OnPushData(byte[] bytes)
        {
            if (play == null)
            {
                play = new SoundPlayer(WinHandle, DirectSoundManager.DefaultFormat);
            }
            else
            {
                play.Write(bytes);
            }
        }
        /// <summary>
        /// Forwards each captured microphone chunk only while logged in and while the service's
        /// sendSuccess flag is set; otherwise the chunk is dropped.
        /// </summary>
        private void BufferData(object sender, CaptureSound.DirectSoundBufferDataEventArgs e)
        {
            if (e.Data != null && loginResult)
            {
                if (_talkbackService.sendSuccess)
                    _talkbackService.SendByteArray(e.Data);
            }
        }

        /// <summary>
        /// talkback has no heartbeat mechanism in text protocal for some reason,so websocket protocol has to be used
        /// </summary>
        private void SendHeartbeat()
        {
            //refresh talk state
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Runs on every tick, even when not logged in. It refreshes the icons from
                // DeviceManager and clears the talking state of devices that are offline or no
                // longer known.
                foreach (var data in TalkBackGroups)
                {
                    foreach (var dev in data.Childs)
                    {
                        var device = DeviceManager.Instance.GetDevice(dev.DevID);
                        if (device?.IOnline != 1)
                        {
                            dev.IsTalking = false;
                            dev.TalkBackDes = string.Empty;
                            dev.Icon = string.Format(icoOfflinePath, device?.VehicleIcon);
                        }
                        else
                        {
                            dev.Icon = string.Format(icoOnlinePath, device.VehicleIcon);
                        }
                    }
                }


            });
            // The heartbeat request itself is sent only when logged in, from a background task.
            // Only a status other than SUCCESS produces a tip.
            if (loginResult)
            {
                Task.Factory.StartNew(() =>
                {
                    HeartBeatRequestModel model = new HeartBeatRequestModel { Cmd = "heartbeat", Session = UserHelper.Instance.CurrentUser.Session };
                    _talkbackService.WebSocketRequest(model, (p) =>
                    {
                        var response = JsonHelper.DeserializeJsonToObject<HeartBeatResultModel>(p);
                        if (response.Status != TalkBackErrorCode.SUCCESS)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_SendheadBeat"), string.Empty);
                            });
                        }
                    }, () =>
                     {
                         CommonHelper.LogDebug("reconnect failed.");
                     });
                });
            }
        }


        /// <summary>
        /// Sends "opendevices" with the selected row's GroupId and DevID. A reply of
        /// ERR_INTERCOM_NOW marks as talking the group the server says is already in an intercom,
        /// in addition to showing the tip.
        /// </summary>
        private void Opendevices()
        {
            if (CurrTalkGroupModel != null)
            {
                OpenDevicesModel model = new OpenDevicesModel { Cmd = "opendevices", Groupid = CurrTalkGroupModel.GroupId, Devidnos = CurrTalkGroupModel.DevID, Session = UserHelper.Instance.CurrentUser.Session };
                _talkbackService.WebSocketRequest(model, (p) =>
                {
                    var response = JsonHelper.DeserializeJsonToObject<OpenDevicesResultModel>(p);
                    if (response.Replyid == ReplyType.Opendevices)
                    {
                        ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_OpenDevice"), response.Message);
                        if (response.Status == TalkBackErrorCode.SUCCESS)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                CurrTalkGroupModel.IsTalking = true;
                                CurrTalkGroupModel.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                            });
                        }
                        else if (response.Status == TalkBackErrorCode.ERR_INTERCOM_NOW)
                        {
                            var groupId = response.Intercomid;
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                foreach (var item in this.TalkBackGroups)
                                {
                                    if (item.GroupId == groupId)
                                    {
                                        item.IsTalking = true;
                                        item.TalkBackDes = ResourceHelper.FindKey("TalkBack_Talking");
                                    }
                                }

                            });
                        }

                    }
                }, () =>
                {
                    CommonHelper.LogDebug("reconnect failed.");
                });
            }
        }

        /// <summary>
        /// Retries whatever has not worked yet. Without a connection it resolves the server address
        /// if needed and runs Load again. With a connection but no login it logs in, then starts
        /// the timer and reloads. When logged in it only reloads the groups.
        /// </summary>
        private void RefreshGroup()
        {
            if (!initSuccess)/*if not init success try again*/
            {
                // An empty server address is fetched from the media server before the connection
                // is retried. If it is still empty, the user is told and nothing else happens.
                if (string.IsNullOrEmpty(UserHelper.Instance.CurrentUser.TalkBackServer))
                {
                    GetTalkBackServer();
                }
                if (string.IsNullOrEmpty(UserHelper.Instance.CurrentUser.TalkBackServer))
                {
                    ShowTip(ResourceHelper.FindKey("TalkBack_NotGetTalkBackServerIPAndPort"));
                    return;
                }
                // Resetting the flag lets Load run its setup again, which resolves and hooks the
                // service anew.
                isFirstLoad = true;
                Load();
            }
            else
            {
                if (!loginResult)
                {
                    Login((b) =>
                    {
                        loginResult = b;
                        if (b)
                        {
                            InitTimer();
                            LoadGroup();
                        }
                        else
                        {
                            ShowTip(ResourceHelper.FindKey("TalkBack_LoginFail"));
                        }
                    });
                }
                else
                {
                    LoadGroup();
                }
            }
        }

        /// <summary>
        /// Asks the media server, through MediaNetLIB and the current session, for the talkback
        /// address. The port is always stored. The address is the first non-empty one of ClientIP1,
        /// ClientIP2 and LanIP; if all are empty, the stored server is left as it was.
        /// </summary>
        private static void GetTalkBackServer()
        {
            MediaNetLIB.GPSServerAddr_S gps = new MediaNetLIB.GPSServerAddr_S();
            MediaNetLIB.NETMEDIA_GetServerAddress(UserHelper.Instance.CurrentUser.Session, UserHelper.Instance.CurrentUser.ServerIp, (int)UserHelper.Instance.CurrentUser.LoginPort, 24, 25, 4, ref gps);
            UserHelper.Instance.CurrentUser.TalkBackPort = gps.Addr.usClientPort;
            CommonHelper.LogDebug("TalkBack szClientIP1:" + gps.Addr.szClientIP1 + " szClientIP2:" + gps.Addr.szClientIP2 + string.Format(" szLanIP:{0} port:{1}", gps.Addr.szLanIP, gps.Addr.usClientPort));
            if (!string.IsNullOrEmpty(gps.Addr.szClientIP1))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = gps.Addr.szClientIP1;
            }
            else if (!string.IsNullOrEmpty(gps.Addr.szClientIP2))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = gps.Addr.szClientIP2;
            }
            else if (!string.IsNullOrEmpty(gps.Addr.szLanIP))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = gps.Addr.szLanIP;
            }
        }

        /// <summary>
        /// Close and Mute differ only in the Opertype sent and in the texts shown.
        /// </summary>
        private void CloseDevices()
        {
            MuteOperDev(MuteDevType.Close);

        }

        private void Mutedevices()
        {
            MuteOperDev(MuteDevType.Mute);
        }

        /// <summary>
        /// Sends "mutedevices" for the selected row. On success it marks that row as not talking
        /// with a muted or closed text. If no child of the matching group is still marked talking,
        /// it stops and clears the player on a background task.
        /// </summary>
        private void MuteOperDev(int operType)
        {
            if (CurrTalkGroupModel != null)
            {
                MutedevicesModel model = new MutedevicesModel { Cmd = "mutedevices", Groupid = CurrTalkGroupModel.GroupId, Devidnos = CurrTalkGroupModel.DevID, Session = UserHelper.Instance.CurrentUser.Session, Opertype = operType };
                _talkbackService.WebSocketRequest(model, (p) =>
                {
                    var response = JsonHelper.DeserializeJsonToObject<MutedevicesResultModel>(p);
                    if (response.Replyid == ReplyType.Mutedevices)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            if (operType == MuteDevType.Mute)
                            {
                                ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_MuteDevice"), response.Message);
                            }
                            else if (operType == MuteDevType.Close)
                            {
                                ShowMsg(response.Status, ResourceHelper.FindKey("TalkBack_CloseDevice"), response.Message);
                            }

                            if (response.Status == TalkBackErrorCode.SUCCESS)
                            {
                                CurrTalkGroupModel.IsTalking = false;
                                if (operType == MuteDevType.Mute)
                                {
                                    CurrTalkGroupModel.TalkBackDes = ResourceHelper.FindKey("TalkBack_Muting");
                                }
                                else if (operType == MuteDevType.Close)
                                {
                                    CurrTalkGroupModel.TalkBackDes = ResourceHelper.FindKey("TalkBack_HasClosed");
                                }
                                foreach (var item in this.TalkBackGroups)
                                {
                                    if (item.GroupId == this.CurrTalkGroupModel.GroupId)
                                    {
                                        // Becomes true as soon as any child of the group is still
                                        // talking, which keeps playback running.
                                        bool all = false;
                                        foreach (var child in item.Childs)
                                        {
                                            if (child.IsTalking)
                                            {
                                                all = true;
                                            }
                                        }
                                        if (!all)
                                        {
                                            Task.Factory.StartNew(() =>
                                            {
                                                play?.Stop();
                                                play = null;
                                            });
                                        }
                                    }
                                }
                            }
                        });
                    }
                }, () =>
                 {
                     CommonHelper.LogDebug("reconnect failed.");
                 });
            }
        }


        #endregion
        #region PropertyChanged
        private ObservableCollection<TalkBackGroupDataModel> _TalkBackGroups;
        private bool useZipCompress = false;

        /// <summary>
        /// Bound to the tree view. It is replaced only in Init; after that it is changed in place
        /// on the UI thread.
        /// </summary>
        public ObservableCollection<TalkBackGroupDataModel> TalkBackGroups
        {
            get { return this._TalkBackGroups; }
            set { Set(() => TalkBackGroups, ref this._TalkBackGroups, value); }
        }

        #endregion
        #region Command

        /// <summary>
        /// Set once in InitCmd and never replaced, so bindings made before loading stay valid.
        /// </summary>
        public DelegateCommand<TalkBackGroupDataModel> GroupSelectedCommand { get; set; }
        public DelegateCommand<TalkBackGroupDataModel> MouseRightCmd { get; set; }
        public DelegateCommand LoadedCommand { get; set; }
        public DelegateCommand<TalkBackGroupDataModel> MouseDbClcikCommand { get; set; }
        public DelegateCommand AddDevCommand { get; set; }
        public DelegateCommand AddGroupCommand { get; set; }

        public DelegateCommand RemoveDevCommand { get; set; }
        public DelegateCommand DeleteGroupCommand { get; set; }
        public DelegateCommand StartTalkBackCommand { get; set; }
        public DelegateCommand StopTalkBackCommand { get; set; }
        public DelegateCommand OpendevicesCommand { get; set; }
        public DelegateCommand MutedevicesCommand { get; set; }
        public DelegateCommand ClosedevicesCommand { get; set; }
        public DelegateCommand RefreshGroupCommand { get; set; }
        public DelegateCommand DeleteGroupsCommand { get; set; }
        #endregion

        #region 事件
        /// <summary>
        /// Wires the three aggregator events. Create and edit are handled on the UI thread with a
        /// strong reference to the handler. Shell closing runs on the publisher's thread so the
        /// logout request is sent before shutdown continues.
        /// </summary>
        private void Subscribe()
        {
            // The dialog's selected nodes become a comma-separated Devidnos. For example, nodes d1
            // and d2 give "d1,d2", and an empty selection gives an empty string.
            _eventAggregator.GetEvent<AddTalkBackGroupEvent>().Subscribe((TalkBackGroupModel data) =>
            {
                List<string> lsDev = new List<string>();
                data.LsDev.ForEach(x => lsDev.Add(x.NodeId));
                Creategroup(new TalkBackCreateGroupModel
                {
                    Cmd = "creategroup",
                    Groupname = data.GroupName,
                    Devidnos = string.Join(",", lsDev),
                    Session = UserHelper.Instance.CurrentUser.Session
                });
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<EditTalkBackGroupEvent>().Subscribe((TalkBackGroupModel data) =>
            {
                List<string> lsDev = new List<string>();
                data.LsDev.ForEach(x => lsDev.Add(x.NodeId));

                #region 添加或删除设备
                // IsAddDev chooses between the add and remove overloads. Each is sent as
                // "modifygroup" with the matching GroupOperator, and the same id list is merged
                // into or removed from the selected group's children.
                if (data.IsAddDev)
                {
                    AddDevGroup(new ModifygroupModel
                    {
                        Cmd = "modifygroup",
                        Groupname = data.GroupName,
                        Devidnos = string.Join(",", lsDev),
                        Session = UserHelper.Instance.CurrentUser.Session,
                        Groupid = data.GroupId,
                        Opertype = GroupOperator.Add
                    });
                }
                else
                {
                    DeleteDevGroup(new ModifygroupModel
                    {
                        Cmd = "modifygroup",
                        Groupname = data.GroupName,
                        Devidnos = string.Join(",", lsDev),
                        Session = UserHelper.Instance.CurrentUser.Session,
                        Groupid = data.GroupId,
                        Opertype = GroupOperator.Remove
                    });
                }
                #endregion
            }, ThreadOption.UIThread, true);
            // Logs out only if the login succeeded. The reply is parsed but not used, and a failed
            // request is only logged.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                if (loginResult)
                {
                    //log out
                    TalkBackRequestBaseModel model = new TalkBackRequestBaseModel { Cmd = "userlogout", Session = UserHelper.Instance.CurrentUser.Session };
                    _talkbackService.WebSocketRequest(model, (per) =>
                     {
                         JsonHelper.DeserializeJsonToObject<TalkBackResultModel>(per);
                     }, () =>
                      {
                          CommonHelper.LogDebug("reconnect failed.");
                      });
                }

            }, ThreadOption.PublisherThread);
        }


        #endregion
    }
}
