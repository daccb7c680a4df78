/*
 * Backs the serial port settings page. It offers fixed baud-rate, data-bit, parity and stop-bit
 * lists. For the selected port it keeps a list of the devices that port supports, read from
 * SerialPortHelper. CurrentPortIndex is zero-based, while both the model's PortIndex and the
 * helper's PortNum are one-based, hence the repeated "+ 1". Changing the port index, choosing a
 * device through SelectPortDeviceCommand, and LoadParams all flow into ReloadPortDevices. That
 * method refreshes the device list and syncs PortDevId, DevPortBaudrate and ShowIp from the model.
 * Device ids are compared as decimal strings produced by GetHexadecimalValue.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class SerialDevSetViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// 串口设备映射图
        /// </summary>
        Dictionary<int, string> DicPortSelect = new Dictionary<int, string>();

        int _PortDeviceSelectIndex = -1;

        public SerialDevSetViewModel()
        {
            CurrentData = new SerialPortSettingModel();
            InitCommand();
            InitDataSource();

            // The collection is created once and then only cleared and refilled, so bindings to it
            // stay valid.
            PortDeviceDataSource = new ObservableCollection<PortDevModel>();
        }

        /// <summary>
        /// 当前参数
        /// </summary>
        public SerialPortSettingModel CurrentData { get; }

        /// <summary>
        /// 波特率数据源
        /// </summary>
        public List<KeyValueModel> BaudrateDataSource { get; private set; }

        /// <summary>
        /// 数据位数据源
        /// </summary>
        public List<KeyValueModel> DataBitDataSource { get; private set; }

        /// <summary>
        /// 校验位数据源
        /// </summary>
        public List<KeyValueModel> CheckBitDataSource { get; private set; }

        /// <summary>
        /// 停止位数据源
        /// </summary>
        public List<KeyValueModel> StopBitDataSource { get; private set; }

        /// <summary>
        /// 拥有对应端口能力的设备列表
        /// </summary>
        public ObservableCollection<PortDevModel> PortDeviceDataSource { get; }

        /// <summary>
        /// 选择端口对映设备
        /// </summary>
        public ICommand SelectPortDeviceCommand { get; private set; }

        private int _currentPortIndex;
        /// <summary>
        /// 端口编号
        /// </summary>
        public int CurrentPortIndex
        {
            get { return _currentPortIndex; }
            // The device list reloads on every assignment, even when the index is unchanged.
            set
            {
                Set(() => CurrentPortIndex, ref _currentPortIndex, value);
                ReloadPortDevices(CurrentPortIndex);
            }
        }

        /// <summary>
        /// 设备是否JT设备
        /// </summary>
        public bool IsJtDev { get; set; }

        /// <summary>
        /// Guards the one-time read of the serial port definitions in LoadParams.
        /// </summary>
        bool _hasLoadSerialSetting = false;

        private string _devPortBaudrate;
        /// <summary>
        /// 端口对应波特率
        /// </summary>
        public string DevPortBaudrate
        {
            get { return _devPortBaudrate; }
            set
            {
                // The model's port entry is updated only when the value actually changed. Nothing
                // is written if the model has no entry for the current one-based port.
                if (Set(() => DevPortBaudrate, ref _devPortBaudrate, value))
                {
                    var curPort = CurrentData.SerialPorts.FirstOrDefault(s => s.PortIndex == CurrentPortIndex + 1);
                    if (curPort == null) return;
                    curPort.PortDeviceBaudrate = value;
                }
            }
        }

        private int _showIp = 0;
        /// <summary>
        /// 当前关联的Ip地址 0不激活输入 1激活输入
        /// </summary>
        public int ShowIp
        {
            get { return _showIp; }
            set { Set(() => ShowIp, ref _showIp, value); }
        }

        private string _portDevId;
        /// <summary>
        /// 端口关联的设备Id
        /// </summary>
        public string PortDevId
        {
            get { return _portDevId; }
            set { Set(() => PortDevId, ref _portDevId, value); }
        }

        private void InitCommand()
        {
            // ShowIp follows the chosen device at once. The model is updated only when the port
            // exists in both the helper and the model, and only when the device id differs, so
            // reselecting the same device keeps any baud rate the user edited.
            SelectPortDeviceCommand = new DelegateCommand<PortDevModel>(p =>
            {
                if (p == null) return;
                ShowIp = p.ShowIp;
                var curPort = SerialPortHelper.Instance.SerialPorts.FirstOrDefault(d => d.PortNum == CurrentPortIndex + 1);
                if (curPort == null) return;
                var currentDev = CurrentData.SerialPorts.FirstOrDefault(s => s.PortIndex == CurrentPortIndex + 1);
                if (currentDev == null) return;

                if (currentDev.PortDeviceID != p.Value)
                {
                    currentDev.PortDeviceID = p.Value;
                    currentDev.PortDeviceBaudrate = p.BaudRate;
                    // Setting the property also raises its change notification. Its setter writes
                    // the same baud rate into the model again.
                    DevPortBaudrate = p.BaudRate;
                }
            });
        }

        private void InitDataSource()
        {
            BaudrateDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = "1200",Value = "1200"},
                new KeyValueModel(){Name = "2400",Value = "2400"},
                new KeyValueModel(){Name = "4800",Value = "4800"},
                new KeyValueModel(){Name = "9600",Value = "9600"},
                new KeyValueModel(){Name = "19200",Value = "19200"},
                new KeyValueModel(){Name = "38400",Value = "38400"},
                new KeyValueModel(){Name = "57600",Value = "57600"},
                new KeyValueModel(){Name = "115200",Value = "115200"}
            };
            DataBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = "5",Value = "5"},
                new KeyValueModel(){Name = "6",Value = "6"},
                new KeyValueModel(){Name = "7",Value = "7"},
                new KeyValueModel(){Name = "8",Value = "8"}
            };
            CheckBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("NoParity"),Value = "N"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("OddParity"),Value = "O"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("EvenParity"),Value = "E"}
            };
            StopBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = "1",Value = "1"},
                new KeyValueModel(){Name = "2",Value = "2"}
            };
        }

        /// <summary>
        /// 加载当前支持当前端口的设备
        /// </summary>
        /// <param name="portNum"></param>
        private void ReloadPortDevices(int portNum)
        {
            // A negative index returns before Clear, so the previous device list stays shown.
            if (portNum < 0) return;
            PortDeviceDataSource.Clear();
            var curPort = SerialPortHelper.Instance.SerialPorts.FirstOrDefault(port => port.PortNum == portNum + 1);
            if (curPort == null) return;
            curPort.SupportDevices.ForEach(d =>
            {
                PortDeviceDataSource.Add(new PortDevModel()
                {
                    Name = d.Name,
                    Value = GetHexadecimalValue(d.Id).ToString(),
                    BaudRate = d.Baudrate,
                    ShowIp = d.RequiredIp ? 1 : 0
                });
            });

            // The fields below are synced only when the model has an entry for this port. Baud
            // rate and ShowIp are also synced only when the stored id matches a supported device.
            var dev = CurrentData.SerialPorts.FirstOrDefault(s => s.PortIndex == portNum + 1);
            if (dev == null) return;
            PortDevId = dev.PortDeviceID;
            var devModel = curPort.SupportDevices.FirstOrDefault(v => GetHexadecimalValue(v.Id).ToString() == dev.PortDeviceID);
            if (devModel == null) return;
            DevPortBaudrate = dev.PortDeviceBaudrate;
            ShowIp = devModel.RequiredIp ? 1 : 0;
        }

        /// <summary>
        /// Converts hex text, with or without a "0x" prefix, to an int by summing digit ×
        /// 16^position. For "1A" that is 1×16 + 10×1 = 26. Null or empty input gives 0. A character
        /// that is not 0-9 or A-F makes Convert.ToInt32 throw, and the method then returns 0.
        /// </summary>
        private int GetHexadecimalValue(string hexStr)
        {
            if (String.IsNullOrEmpty(hexStr))
                return 0;

            if (hexStr.ToLower().StartsWith("0x"))
                hexStr = hexStr.Remove(0, 2);

            char[] chars = hexStr.ToCharArray();
            int dec = 0;//十进制数
            try
            {
                for (int i = 0; i < chars.Length; i++)
                {
                    string charStr = chars[i].ToString().ToUpper();
                    switch (charStr)
                    {
                        case "A":
                            charStr = "10";
                            break;
                        case "B":
                            charStr = "11";
                            break;
                        case "C":
                            charStr = "12";
                            break;
                        case "D":
                            charStr = "13";
                            break;
                        case "E":
                            charStr = "14";
                            break;
                        case "F":
                            charStr = "15";
                            break;
                    }
                    // The place value is counted from the right end, so the last character has
                    // power 0.
                    double pow = Math.Pow(16, Convert.ToDouble(chars.Length - i - 1));
                    dec += Convert.ToInt32(charStr) * Convert.ToInt32(pow);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                return 0;
            }
            return dec;
        }

        public override void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            // Anything from "@@@" onward is cut off before parsing. A marker at index 0 is not
            // cut.
            int extConfigEndIndex = cfgStr.IndexOf("@@@", StringComparison.Ordinal);//表示有扩展参数
            if (extConfigEndIndex > 0)
            {
                cfgStr = cfgStr.Substring(0, extConfigEndIndex);
            }
            // The port definitions are read once per view model, using the IsJtDev value at the
            // first load. The "Lang" section selects "2" for English and "1" for anything else.
            if (!_hasLoadSerialSetting)
            {
                _hasLoadSerialSetting = true;
                var lang = CommonHelper.GetSectionValue(cfgStr, "Lang");
                var supportAdasFun = CommonHelper.GetSectionValue(cfgStr, "SupportAdasDsm") == "1";
                var devlang = (lang == "English" ? "2" : "1");
                SerialPortHelper.Instance.ReadSerialPortSettingFromXml(IsJtDev, devlang, supportAdasFun);
            }

            CurrentData?.LoadParams(cfgStr);
            // The device list is rebuilt against the freshly loaded model. The change notification
            // then makes the view re-read the current port index.
            ReloadPortDevices(CurrentPortIndex);
            RaisePropertyChanged(() => CurrentPortIndex);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
