/*
 * Lets the user pick one storage medium of a device (hard disk, SD card or backup disk) and, after
 * a password check, sends a format command for it. The constructor reads the device's name and
 * extended disk info. OnLoaded then needs the terminal model, taken from cached device details or,
 * when missing, downloaded in the background with OnGetDeviceDetail as the callback. LoadDiskType
 * fills DiskData on the UI thread with name/command-code pairs, and the chosen value lands in
 * SelectValue, which also switches the password hint. Confirm checks the password, sends the
 * command through NetApi and closes the window via CloseDiskFormatWindowEvent.
 */
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel {
    public class FormatHardDiskViewModel : BaseDialogViewModel {
        private IEventAggregator _eventAggregator; //事件总线服务
        private INetworkService _networkService;
        private IAppSettingService _appSettingService;
        
        private bool _IsEnableConfirm = true;
        public bool IsEnableConfirm { get => _IsEnableConfirm; set => Set(() => IsEnableConfirm, ref _IsEnableConfirm, value); }

        private string _SelectValue;
        public string SelectValue {
            get => _SelectValue;
            // Besides storing the code, the setter picks the hint: the daily-key hint only for the
            // backup disk while FORMAT_BACKUP_DISK_PWD is "1", and the login-password hint
            // otherwise. Confirm also requires FORMAT_BACKUP_DISK to be "1" before it asks for the
            // daily key.
            set {
                Set(() => SelectValue, ref _SelectValue, value);
                string devPwdSwitch = _appSettingService.GetAppSetting("FUNCTION", "FORMAT_BACKUP_DISK_PWD", "0");
                if (value == GpsCtrlType.GPS_CTRL_TYPE_FORMAT_DiskBack1.ToString() && devPwdSwitch == "1") {
                    PwdTip = ResourceHelper.FindKey("FormatHardDiskPwd");
                    return;
                }
                PwdTip = ResourceHelper.FindKey("FormatHardDiskLoginPwd");
            }
        }

        /// <summary>
        /// Plain property without change notification; only Confirm reads it.
        /// </summary>
        public string Pwd { get; set; }

        private string _pwdTip;
        public string PwdTip { get => _pwdTip; set => Set(() => PwdTip, ref _pwdTip, value); }

        /// <summary>
        /// Device id used for every lookup and for the format command itself.
        /// </summary>
        private string currDevId { get; set; }

        /// <summary>
        /// Terminal model fragments matched by substring. A single-disk device whose model contains
        /// one of them is offered only hard disk 1 and SD card 1.
        /// </summary>
        private List<string> lsSingleHD = new List<string>();
        public FormatHardDiskViewModel(string devId) {
            currDevId = devId;
            DeviceModel dev = DeviceManager.Instance.GetDevice(devId);
            // Set to 0 when the device is unknown or has no extended info, which makes
            // LoadDiskType fall back to the DiskType fields.
            diskExt = dev != null ? dev.DiskExtInfo : 0;
            if (dev != null) {
                Title = ResourceHelper.FindKey("MenuFormatHardDisk") + "-" + dev.DevName;
            }

            InitIoc();
            SureCommand = new DelegateCommand(Confirm);
            CancelCommand = new DelegateCommand(Cancel);
            DiskData = new ObservableCollection<KeyValueModel>();
            lsSingleHD.Add("4CH HDD-323");
            lsSingleHD.Add("8CH HDD-323");
            lsSingleHD.Add("4CH SSD-323");
            PwdTip = ResourceHelper.FindKey("FormatHardDiskLoginPwd");
        }

        public ObservableCollection<KeyValueModel> DiskData { get; set; }

        /// <summary>
        ///  取消
        /// </summary>
        private void Cancel() {
            // Closing goes through the event bus with an empty payload, so the window is closed by
            // whichever subscriber handles the event.
            _eventAggregator.GetEvent<CloseDiskFormatWindowEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Extended disk bit field read once in the constructor; a nonzero value selects the layout
        /// decoded in the else branch of LoadDiskType.
        /// </summary>
        private int diskExt;
        public override void OnLoaded() {
            // An unknown device gets no list at all.
            if (DeviceManager.Instance.GetDevice(currDevId) != null) {
                DiskData.Clear();
                var deviceDetail = ParamSetHelper.Instance.LsCurrDetailInfo.FirstOrDefault(x => x.DevId == currDevId);
                if (deviceDetail == null) {
                    // Runs off the UI thread. Removing the handler before adding it keeps repeated
                    // loads from subscribing it twice, and the subscription is in place before
                    // StartDownDevSubInfo starts the download.
                    Task.Factory.StartNew(() => {
                        ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                        ParamSetHelper.Instance.OnGetDeviceDetail += OnGetDeviceDetail;
                        ParamSetHelper.Instance.StartDownDevSubInfo(currDevId);
                    });
                } else {
                    string terminalModel = deviceDetail.TerminalModel;
                    LoadDiskType(terminalModel);
                }
            }
        }

        private void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDevDetail) {
            // The callback can carry details for several devices. Only the currDevId entry is
            // used, and a list without it leaves DiskData empty.
            if (lsDevDetail.Count > 0) {
                DeviceDetailInfoModel detailInfo = lsDevDetail.FirstOrDefault(x => x.DevId == currDevId);
                if (detailInfo == null) { return; }
                string terminalModel = detailInfo.TerminalModel;
                LoadDiskType(terminalModel);
            }
        }

        private void LoadDiskType(string terminalModel) {
            // DiskData is bound to the view and this can run from the detail callback, so the
            // changes are dispatched to the UI thread. Clearing first keeps a second call from
            // duplicating entries.
            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                DiskData.Clear();
                if(diskExt == 0) {
                    DeviceModel deviceModel = DeviceManager.Instance.GetDevice(currDevId);
                    if (deviceModel == null) { return; }

                    // DevChnType 1 packs up to four disks into DiskType at three bits each: bit 3i
                    // marks disk i present and bits 3i+1..3i+2 give its kind. Kind 2 or 3 is
                    // listed as a hard disk and kind 1 as an SD card, numbered in order of
                    // appearance; the first of each maps to the first command code and any later
                    // one to the second. For example, DiskType 5 (binary 101) has disk 0 present
                    // with kind 2, giving hard disk 1.
                    if (deviceModel.DevChnType == 1) {
                        //多媒体主机
                        int hdIndex = 0;
                        int ssdindex = 0;
                        for (int i = 0; i < 4; i++) {
                            if (((deviceModel.DiskType >> 3 * i) & 1) == 1) {
                                int type = ((deviceModel.DiskType >> (3 * i + 1)) & 3);
                                VehicleStatusHelper.GetDiskType(type);
                                if (type == 2 || type == 3) {
                                    hdIndex++;
                                    DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Format_HardDisk") + hdIndex, Value = (hdIndex == 1 ? GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD : GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD2).ToString() });
                                } else if (type == 1) {
                                    ssdindex++;
                                    DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + ssdindex, Value = (ssdindex == 1 ? GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1 : GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2).ToString() });
                                }
                            }
                        }
                    } else {
                        //单硬盘主机
                        if (deviceModel.DiskType == 2 || deviceModel.DiskType == 4 || deviceModel.DiskType == 0) {
                            //单个硬盘
                            foreach (string hd in lsSingleHD) {
                                // For DiskType 0, 2 or 4, a terminal model matching a listed
                                // fragment gets hard disk 1 and SD card 1, and the method returns
                                // at once.
                                if (terminalModel.Contains(hd)) {
                                    DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Format_HardDisk") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD.ToString() });
                                    DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1.ToString() });
                                    return;
                                }
                            }

                            // Any other single-disk model with DiskType 0, 2 or 4 gets hard disk 1
                            // plus SD cards 1 and 2.
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Format_HardDisk") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD.ToString() });
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1.ToString() });
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "2", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2.ToString() });
                        } else if (deviceModel.DiskType == 1) {
                            //SD卡
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1.ToString() });
                            // DiskType 1 offers two SD cards; any DiskType value not handled here
                            // adds nothing.
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "2", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2.ToString() });
                        }
                    }
                }
                else {
                    // In the extended layout, bits 1-3 give the hard disk kind, bits 5-7 the SD
                    // kind and bits 9-11 the backup device kind, each from 0 to 7. For example,
                    // diskExt 0x44 gives diskType 4 >> 1 = 2, sdType 68 >> 5 = 2 and backDevType
                    // 0.
                    int diskType = (diskExt & 0xF) >> 1;
                    int sdType = (diskExt & 0xff) >> 5;//SD卡
                    int backDevType = (diskExt & 4095) >> 9;//备用设备

                    if (diskType > 0) {
                        DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Format_HardDisk") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD.ToString() });
                        // The condition holds for diskType 2 or 3, which adds a second hard disk;
                        // kinds 1 and 4 to 7 keep a single one.
                        if (diskType == 2 || ((diskType & 0xF) >> 1) == 1) {
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Format_HardDisk") + "2", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD2.ToString() });
                        }
                    }
                    if (sdType > 0) {
                        DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1.ToString() });
                        // Likewise, SD kind 2 or 3 adds the second SD card, so 0x44 from the
                        // example lists hard disks 1 and 2 and SD cards 1 and 2.
                        if (((sdType & 0xF) >> 1) == 1) {
                            DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("FormatSDCard") + "2", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2.ToString() });
                        }
                    }
                    // The backup disk entry additionally needs the FORMAT_BACKUP_DISK setting to
                    // be "1".
                    if(backDevType > 0 && _appSettingService.GetAppSetting("FUNCTION", "FORMAT_BACKUP_DISK", "0") == "1") {
                        DiskData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("RecordDiskBack") + "1", Value = GpsCtrlType.GPS_CTRL_TYPE_FORMAT_DiskBack1.ToString() });
                    }
                }
            });
            
        }

        /// <summary>
        /// Daily key: an MD5 hash over the UTF-8 bytes of the current user name followed by today's
        /// local date as yyyy-MM-dd. Hash bytes 4 to 11 are kept as 16 uppercase hex characters, so
        /// the key differs per user and changes at local midnight.
        /// </summary>
        public static string NameDateKey()
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] conbyte = md5.ComputeHash(Encoding.UTF8.GetBytes(UserHelper.Instance.CurrentUser.UserName + DateTime.Now.ToString("yyyy-MM-dd")));
            return BitConverter.ToString(conbyte, 4, 8).Replace("-", "");
        }
        private void Confirm() {
            // Convert.ToInt32 turns a null SelectValue into 0 and throws on non-numeric text; the
            // value is the command code stored in DiskData.
            int selectKey = Convert.ToInt32(SelectValue);
            if (String.IsNullOrEmpty(Pwd)) {
                ShowTip(ResourceHelper.FindKey("UserPwdNotEmpty"));
                return;
            }
            string psSwitch = _appSettingService.GetAppSetting("FUNCTION", "FORMAT_BACKUP_DISK", "0");
            string devPwdSwitch = _appSettingService.GetAppSetting("FUNCTION", "FORMAT_BACKUP_DISK_PWD", "0");
            // Only the backup disk with both settings at "1" takes the daily key. Every other
            // case, including the backup disk when either setting is off, compares against the
            // current login password.
            if(selectKey == GpsCtrlType.GPS_CTRL_TYPE_FORMAT_DiskBack1 && psSwitch == "1" && devPwdSwitch == "1")
            {
                if (Pwd != NameDateKey())
                {
                    ShowTip(ResourceHelper.FindKey("AuthorizeFailed"));
                    return;
                }
            }
            else
            {
                if (Pwd != UserHelper.Instance.CurrentUsrPwd)
                {
                    ShowTip(ResourceHelper.FindKey("AuthorizeFailed"));
                    return;
                }
            }

            // The confirm button is disabled before sending and is not re-enabled here, since the
            // window is closed on both outcomes.
            IsEnableConfirm = false;
            // Sends the code with the current user's credentials; a return of 0 counts as success,
            // and any other value is logged as the error code.
            int result = NetApi.NETCLIENT_MCSendCtrl(currDevId, selectKey, UserHelper.Instance.CurrentUser.UserName, UserHelper.Instance.CurrentUsrPwd);
            CommonHelper.LogDebug(string.Format("send Disk Format  devId:({0})  Cmd:({1}) alarm msg.", currDevId, selectKey));
            if (result == 0) {
                CommonHelper.LogDebug("send Disk Format  devId(" + currDevId + ") alarm msg.");
                ShowTip(ResourceHelper.FindKey("FormatHardHardDiskSuccess"));
                _eventAggregator.GetEvent<CloseDiskFormatWindowEvent>().Publish(string.Empty);
            } else {
                ShowTip(ResourceHelper.FindKey("FormatHardHardDiskFail"));
                CommonHelper.LogDebug(string.Format("Disk Format cmd exec failed,devId({0}),errorCode({1})", currDevId, result));
                _eventAggregator.GetEvent<CloseDiskFormatWindowEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        ///  显示提示信息
        /// </summary>
        private void ShowTip(string msg) {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = msg });
        }

        public ICommand SureCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Called from the constructor, before SelectValue or OnLoaded can read _appSettingService
        /// or the event bus.
        /// </summary>
        private void InitIoc() {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
        }
    }
}
