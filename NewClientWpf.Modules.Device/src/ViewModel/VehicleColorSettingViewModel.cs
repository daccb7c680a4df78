/*
 * Drives a video color panel for one device channel. It reads brightness, contrast, tone,
 * saturation and exposure from the device and shows them in CurrentData. Edited or default values
 * can then be written back to that channel or to many devices. A SetVehicleColorEvent selects the
 * device and channel and starts an asynchronous read; MsgCallback receives the answer, adjusts the
 * slider ranges and records the values as the new defaults. The commands send values through
 * DoSetColor or SaveToMultiDevice, which pack them into the same byte layout and report failures
 * through ShowTipEvent. Commands that write to the selected device do nothing until a selection
 * event with a non-empty id has arrived.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Windows.Input;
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

namespace NewClientWpf.Modules.Device.ViewModel
{
    [Export]
    public class VehicleColorSettingViewModel : ObservableBase
    {
        /// <summary>
        /// Both callbacks are kept in fields so the delegates handed to the network service stay
        /// reachable while native code may still call them.
        /// </summary>
        private static NetApi.FUNMCMsgCB _msgCallback;
        private static NetApi.FUNMCMsgCB _setColorMsgCallback;
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly IUserLogService _userLogService;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// Bound values shown in the panel; the field is readonly, so only its properties change
        /// and bindings to CurrentData keep pointing at the same instance.
        /// </summary>
        private readonly GpsColorModel _currentData;
        /// <summary>
        /// Device and channel from the last selection event; OnSetColor, OnLoadDefaultColorSetting
        /// and DoSetColor all read them.
        /// </summary>
        private string _currentDevId;
        private int _chn;
        /// <summary>
        /// Receives the handle from each get or set request; every request overwrites it.
        /// </summary>
        private int _videoColorHandle;
        
        /// <summary>
        /// Values restored by LoadDefaultColorSettingCommand: range midpoints when a device is
        /// selected, replaced by the values last read from the device.
        /// </summary>
        private int _defaultBrightness;
        private int _defaultContrast;
        private int _defaultTone;
        private int _defaultSaturate;
        private int _defaultExposure;

        /// <summary>
        /// Slider bounds; the default calculation pairs Range1 with brightness, exposure and
        /// saturation and Range2 with contrast and tone.
        /// </summary>
        private double _range1Min;
        private double _range1Max;
        private double _range2Min;
        private double _range2Max;
        private bool _EnableSaveMulti;

        [ImportingConstructor]
        public VehicleColorSettingViewModel(IEventAggregator eventAggregator, INetworkService networkService, IUserLogService userLogService, AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _networkService = networkService;
            _userLogService = userLogService;
            _appGlobalData = appGlobalData;
            // Starting values before any device is read: 128 for brightness, saturation and
            // exposure, and 0 for contrast and tone.
            _currentData = new GpsColorModel
            {
                Brightness = 128,
                Contrast = 0,
                Tone = 0,
                Saturate = 128,
                Exposure = 128,
            };

            _msgCallback = MsgCallback;
            _setColorMsgCallback = SetColorCallback;

            // Bounds used unless MsgCallback sees a device flagged as new, in which case both
            // ranges become 0..100.
            Range1Min = 0;
            Range1Max = 255;
            Range2Min = -127;
            Range2Max = 128;

            Subscribe();
            InitCommand();

            //是否支持批量设置
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiDevColor"))
            {
                // Batch saving is offered only with the config.enableSaveMultiDevColor permission;
                // the flag is read once here.
                EnableSaveMulti = true;
            }
            else
            {
                EnableSaveMulti = false;
            }
        }

        public GpsColorModel CurrentData
        {
            get { return _currentData; }
        }

        public double Range1Min
        {
            get { return _range1Min; }
            set
            {
                Set(() => Range1Min, ref _range1Min, value);
            }
        }

        public double Range1Max
        {
            get { return _range1Max; }
            set
            {
                Set(() => Range1Max, ref _range1Max, value);
            }
        }

        public double Range2Min
        {
            get { return _range2Min; }
            set
            {
                Set(() => Range2Min, ref _range2Min, value);
            }
        }

        public double Range2Max
        {
            get { return _range2Max; }
            set
            {
                Set(() => Range2Max, ref _range2Max, value);
            }
        }

        public bool EnableSaveMulti
        {
            get { return _EnableSaveMulti; }
            set
            {
                Set(() => EnableSaveMulti, ref _EnableSaveMulti, value);
            }
        }

        /// <summary>
        /// 注册接收设备颜色设置事件
        /// </summary>
        private void Subscribe()
        {
            // ThreadOption.UIThread makes OnSetVehicleColor run on the UI thread, so it may set
            // bound properties directly.
            _eventAggregator.GetEvent<SetVehicleColorEvent>().Subscribe(OnSetVehicleColor, ThreadOption.UIThread);
        }

        /// <summary>
        /// 处理设置车辆颜色事件
        /// </summary>
        /// <param name="param"></param>
        private void OnSetVehicleColor(SetVehicleColorEventParam param)
        {
            if (param == null)
            {
                return;
            }
            // The id and channel are stored before the empty check, so an event with an empty id
            // clears the selection and later commands return early.
            _currentDevId = param.DevId;
            _chn = param.Chn;
            if (String.IsNullOrEmpty(_currentDevId))
            {
                return;
            }
            // Defaults are reset to the midpoints of the current ranges: with 0..255 and -127..128
            // that gives (int)127.5 = 127 and (int)0.5 = 0; if an earlier read set 0..100, both
            // are 50. A successful read later replaces them in MsgCallback.
            var range1Middle = (int)((Range1Max + Range1Min) / 2);
            var range2Middle = (int)((Range2Max + Range2Min) / 2);
            _defaultContrast = range2Middle;
            _defaultTone = range2Middle;
            _defaultBrightness = range1Middle;
            _defaultExposure = range1Middle;
            _defaultSaturate = range1Middle;
            // Starts an asynchronous read whose answer arrives in MsgCallback; a nonzero return is
            // treated as failure, only a tip is shown and CurrentData keeps its previous values.
            if (_networkService.MCGetVideoColor(_currentDevId, _chn, this.GetHandle(), _msgCallback, ref _videoColorHandle) != 0)
            {
                ShowTip(ResourceHelper.FindKey("LoadColorSettingFailed"));
            }
        }

        // ReSharper disable once InconsistentNaming
        private void SetColorCallback(IntPtr pMsg, IntPtr pUsr)
        {
            // Handles the answer to a set request; success is silent, and only a nonzero result
            // produces an error tip.
            var msg = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            string tips = String.Empty;
            if (msg.nResult != 0)
            {
                tips = ErrorHelper.GetErrorString(msg.nResult, (int)NC_ERROR.NERR_CMD);
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = tips
                });
            }
        }

        public ICommand UnloadedCommand { get; private set; }

        public ICommand LoadDefaultColorSettingCommand { get; private set; }

        public ICommand SetColorCommand { get; private set; }

        public ICommand SaveToMultiDeviceCommand { get; private set; }

        private void InitCommand()
        {
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            LoadDefaultColorSettingCommand = new DelegateCommand(OnLoadDefaultColorSetting);
            SetColorCommand = new DelegateCommand(OnSetColor);
            SaveToMultiDeviceCommand = new DelegateCommand(OnSaveToMultiDevice);
        }

        private void OnSaveToMultiDevice()
        {
            // Opens device selection with checkboxes; IsOnlyShowOnline is true only when
            // AppVersion is below 8211206, and the chosen devices come back through
            // SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = _appGlobalData.AppVersion < 8211206,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        /// 保存到当前用户选择的设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // The writes happen only inside the callback handed to the authority window, so
            // nothing is sent unless that callback is invoked; it returns true after the loop
            // whatever the per-device results were.
            _eventAggregator.GetEvent<ShowAuthorityWindowEvent>().Publish(new AuthorityEventParam
            {
                WindowTitle = ResourceHelper.FindKey("ColorHeader"),
                Callback = (s) =>
                {
                    // Values are taken from CurrentData when the callback runs, not when the
                    // devices were chosen.
                    GPSVideoColor_S ColorSettingInfo = new GPSVideoColor_S
                    {
                        nBrightness = _currentData.Brightness,
                        nConstract = _currentData.Contrast,
                        nSaturate = (byte)_currentData.Saturate,
                        nExposure = _currentData.Exposure,
                        nHue = _currentData.Tone,
                    };
                    // Same layout as DoSetColor: exposure, brightness, contrast and hue are
                    // appended at the running offset, then saturation as a 16-bit value; bytes
                    // after the last write stay zero.
                    var colorparamdata = new byte[20];
                    int offset = 0;
                    var data = BitConverter.GetBytes(ColorSettingInfo.nExposure);
                    Array.Copy(data, 0, colorparamdata, offset, data.Length);
                    offset += data.Length;
                    data = BitConverter.GetBytes(ColorSettingInfo.nBrightness);
                    Array.Copy(data, 0, colorparamdata, offset, data.Length);
                    offset += data.Length;
                    data = BitConverter.GetBytes(ColorSettingInfo.nConstract);
                    Array.Copy(data, 0, colorparamdata, offset, data.Length);
                    offset += data.Length;
                    data = BitConverter.GetBytes(ColorSettingInfo.nHue);
                    Array.Copy(data, 0, colorparamdata, offset, data.Length);
                    offset += data.Length;
                    data = BitConverter.GetBytes((Int16)ColorSettingInfo.nSaturate);
                    Array.Copy(data, 0, colorparamdata, offset, data.Length);
                    var ptrevideocolor = CommonHelper.GetObjPtr(colorparamdata);
                    // One buffer pointer is reused for every device; a failure on one device shows
                    // a tip with its name, and the loop goes on with the next.
                    foreach (var node in devices)
                    {
                        CommonHelper.LogDebug($"device({node.NodeId}) SetVideoColor(exposure:{_currentData.Exposure},brightness:{_currentData.Brightness},contrast:{_currentData.Contrast},hue:{_currentData.Tone},saturate:{_currentData.Saturate})");
                        // Channel 255 is sent here instead of the selected channel _chn.
                        if (_networkService.MCSetVideoColor(node.NodeId, 255, ptrevideocolor, this.GetHandle(), _setColorMsgCallback, ref _videoColorHandle) != 0)
                        {
                            ShowTip($"{node.NodeName}{ResourceHelper.FindKey("SetColorSettingFailed")}");
                        }
                        else
                        {
                            // Successful batch writes are logged like single writes, with the
                            // extra label Batch Set Color.
                            _userLogService.WriteLog((int)USER_LOG_TYPE.DEV_TYPE,
                                     (int)DEV_LOG.SETTING_DEV_COLOR, _currentDevId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                                     $"brightness:{_currentData.Brightness},contrast:{_currentData.Contrast},exposure:{_currentData.Exposure},saturate:{_currentData.Saturate},tone:{_currentData.Tone}",
                                     _appGlobalData.PcLoginUsrName,
                                     "Batch Set Color");
                        }
                    }

                    return true;
                }
            });
        }

        // ReSharper disable once InconsistentNaming
        private void MsgCallback(IntPtr pMsg, IntPtr pUsr)
        {
            // Answer to the read started in OnSetVehicleColor; changes to bound state are posted
            // through DispatcherHelper below rather than made on the calling thread.
            var msg = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (msg.nResult != 0)
            {
                // On failure the tip puts the OperateFailed text in front of the error string for
                // the result code.
                var tips = ResourceHelper.FindKey("OperateFailed") + ErrorHelper.GetErrorString(msg.nResult, (int)NC_ERROR.NERR_CMD);

                ShowTip(tips);
                _networkService.MCReleaseMsg(pMsg);
                return;
            }
            // The color data is reached through the first parameter pointer of the message.
            var handle = msg.pParam[0];
            var colorInfo = handle.IntPtrToStruct<GPSVideoColor_S>();
            _userLogService.WriteLog((int)USER_LOG_TYPE.DEV_TYPE,
                         (int)DEV_LOG.READING_DEV_COLOR, _currentDevId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                         $"brightness:{colorInfo.nBrightness},contrast:{colorInfo.nConstract},exposure:{colorInfo.nExposure},saturate:{colorInfo.nSaturate},tone:{colorInfo.nHue},isNewDevice:{colorInfo.clsNewDevice}",
                         _appGlobalData.PcLoginUsrName);
            // Everything in this block is posted to the UI thread, so CurrentData, the ranges and
            // the defaults change together, possibly after MCReleaseMsg below has already run.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _currentData.Brightness = colorInfo.nBrightness;
                _currentData.Contrast = colorInfo.nConstract;
                _currentData.Exposure = colorInfo.nExposure;
                _currentData.Saturate = colorInfo.nSaturate;
                _currentData.Tone = colorInfo.nHue;
                // clsNewDevice equal to 1 selects 0..100 for both ranges; any other value restores
                // the 0..255 and -127..128 bounds.
                if (colorInfo.clsNewDevice == 1)
                {
                    Range1Min = 0;
                    Range1Max = 100;
                    Range2Min = 0;
                    Range2Max = 100;
                }
                else
                {
                    Range1Min = 0;
                    Range1Max = 255;
                    Range2Min = -127;
                    Range2Max = 128;
                }
                // Storing the read values as defaults makes LoadDefaultColorSettingCommand restore
                // what the device reported rather than the midpoints.
                _defaultBrightness = colorInfo.nBrightness;
                _defaultContrast = colorInfo.nConstract;
                _defaultExposure = colorInfo.nExposure;
                _defaultSaturate = colorInfo.nSaturate;
                _defaultTone = colorInfo.nHue;
            });
            // Releases the native message after the data has been copied. The failure path
            // releases it before returning.
            _networkService.MCReleaseMsg(pMsg);
        }

        /// <summary>
        /// Publishes a tip through ShowTipEvent; showOk defaults to false, and the callers here all
        /// use that default.
        /// </summary>
        private void ShowTip(string message, bool showOk = false)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message,
                ShowConfirm = showOk
            });
        }

        /// <summary>
        /// Sends one set of values to the selected device and channel. A nonzero return shows a
        /// tip; a zero return writes a user log entry. The device's own answer arrives later in
        /// SetColorCallback.
        /// </summary>
        private void DoSetColor(int brightness, int contrast, int tone, int saturate, int exposure)
        {
            // saturate is cut to a byte first, so a value such as 300 is sent as 44, and negative
            // values wrap as well.
            var ColorSettingInfo = new GPSVideoColor_S
            {
                nBrightness = brightness,
                nConstract = contrast,
                nSaturate = (byte)saturate,
                nExposure = exposure,
                nHue = tone,
            };
            // The 20-byte buffer is filled in the order exposure, brightness, contrast, hue,
            // saturation. The offset grows by each piece's length, and saturation goes in as two
            // bytes from the Int16 conversion.
            byte[] colorparamdata = new byte[20];
            int offset = 0;
            var data = BitConverter.GetBytes(ColorSettingInfo.nExposure);
            Array.Copy(data, 0, colorparamdata, offset, data.Length);
            offset += data.Length;
            data = BitConverter.GetBytes(ColorSettingInfo.nBrightness);
            Array.Copy(data, 0, colorparamdata, offset, data.Length);
            offset += data.Length;
            data = BitConverter.GetBytes(ColorSettingInfo.nConstract);
            Array.Copy(data, 0, colorparamdata, offset, data.Length);
            offset += data.Length;
            data = BitConverter.GetBytes(ColorSettingInfo.nHue);
            Array.Copy(data, 0, colorparamdata, offset, data.Length);
            offset += data.Length;
            data = BitConverter.GetBytes((Int16)ColorSettingInfo.nSaturate);
            Array.Copy(data, 0, colorparamdata, offset, data.Length);
            var ptrevideocolor = CommonHelper.GetObjPtr(colorparamdata);
            if (_networkService.MCSetVideoColor(_currentDevId, _chn, ptrevideocolor, this.GetHandle(), _setColorMsgCallback, ref _videoColorHandle) != 0)
            {
                ShowTip(ResourceHelper.FindKey("SetColorSettingFailed"));
            }
            else
            {
                _userLogService.WriteLog((int)USER_LOG_TYPE.DEV_TYPE,
                                 (int)DEV_LOG.SETTING_DEV_COLOR, _currentDevId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, $"brightness:{brightness},contrast:{contrast},exposure:{exposure},saturate:{saturate},tone:{tone}", _appGlobalData.PcLoginUsrName);
            }
        }

        private void OnUnloaded()
        {

        }

        /// <summary>
        /// Restores the stored defaults into CurrentData and sends them. It does nothing without a
        /// selected id, for an id DeviceManager does not return, or for an MDVR GPS tracker.
        /// </summary>
        private void OnLoadDefaultColorSetting()
        {
            if (String.IsNullOrEmpty(_currentDevId))
            {
                return;
            }
            var node = DeviceManager.Instance.GetDevice(_currentDevId);
            if (node == null)
            {
                return;
            }

            if (CommonHelper.IsMdvrGpsTracker(node.DevType, node.ProtocolType))
            {
                return;
            }


            // CurrentData is updated before sending, so the panel shows the defaults even if the
            // send then fails.
            _currentData.Brightness = _defaultBrightness;
            _currentData.Contrast = _defaultContrast;
            _currentData.Tone = _defaultTone;
            _currentData.Saturate = _defaultSaturate;
            _currentData.Exposure = _defaultExposure;

            DoSetColor(_defaultBrightness, _defaultContrast, _defaultTone, _defaultSaturate, _defaultExposure);
        }

        /// <summary>
        /// Sends CurrentData as it stands, behind the same three guards as
        /// OnLoadDefaultColorSetting.
        /// </summary>
        private void OnSetColor()
        {
            if (String.IsNullOrEmpty(_currentDevId))
            {
                return;
            }
            var node = DeviceManager.Instance.GetDevice(_currentDevId);
            if (node == null)
            {
                return;
            }

            if (CommonHelper.IsMdvrGpsTracker(node.DevType, node.ProtocolType))
            {
                return;
            }

            
            DoSetColor(_currentData.Brightness, _currentData.Contrast, _currentData.Tone, _currentData.Saturate, _currentData.Exposure);
        }


    }
}
