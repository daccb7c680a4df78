/*
 * Sends transparent data to one device. The user picks a data type from
 * TransportDataTypeDataSource, optionally enters a custom type number, and enters content as plain
 * text or as bytes encoded to hex. SetCommand validates the type, builds a "transparentPort"
 * request and sends it through the JT808 service. Validation problems are written to TipMsg for
 * inline display, while the send result appears as a popup tip through the event aggregator.
 * LoadCommand only resets the selected type to GNSS.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class DownlinkViewModel : ObservableBase
    {
        private IJt808NetService iJt808NetService;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Device identifier fixed at construction and sent as DevIdnos.
        /// </summary>
        private string DevID;
        public DelegateCommand SetCommand { get; set; }
        public DelegateCommand LoadCommand { get; set; }

        public DownlinkViewModel(string devID)
        {
            DevID = devID;
            // Plain text is the default content mode.
            IsNormalText = true;
            iJt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitDataSource();
            InitCmd();
        }

        /// <summary>
        /// Holds the Value string of the selected TransportDataTypeDataSource entry, which
        /// SetCommand parses back to an int when sending.
        /// </summary>
        private string dataType;
        public string DataType
        {
            get { return dataType; }
            set { Set(() => DataType, ref dataType, value); }
        }

        private string tipMsg;
        public string TipMsg
        {
            get { return tipMsg; }
            set { Set(() => TipMsg, ref tipMsg, value); }
        }

        private string content;
        public string Content
        {
            get { return content; }
            set { Set(() => Content, ref content, value); }
        }

        private bool _isHex;
        public bool IsHex
        {
            get { return _isHex; }
            set { Set(() => IsHex, ref _isHex, value); }
        }

        private bool _isNormalText;
        public bool IsNormalText
        {
            get { return _isNormalText; }
            set { Set(() => IsNormalText, ref _isNormalText, value); }
        }

        /// <summary>
        /// Type number used only when the custom entry is selected; it must lie between 0 and 255.
        /// </summary>
        private int _customDataType;
        public int CustomDataType
        {
            get { return _customDataType; }
            set { Set(() => CustomDataType, ref _customDataType, value); }
        }

        public List<KeyValueModel> TransportDataTypeDataSource { get; private set; }

        private void ShowTip(string msg)
        {
            this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = msg });
        }

        private void InitDataSource()
        {
            // Each Value is the string form of a TransparentPortDataType constant, so int.Parse in
            // SetCommand can recover the number.
            this.TransportDataTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("TransportDataTypeGnss"),
                    Value = (TransparentPortDataType.GNSS_MDULE_GPS_DATA).ToString()
                },
                 new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("TransportDataTypeIcCard"),
                    Value = (TransparentPortDataType.IC_CARD_DATA).ToString()
                },
                  new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("TransportDataTypeSerialPort1"),
                    Value = (TransparentPortDataType.PORT1_TRANSPARENT_DATA).ToString()
                },
                  new KeyValueModel
                  {
                      Name = ResourceHelper.FindKey("TransportDataTypeSerialPort2"),
                      Value = (TransparentPortDataType.PORT2_TRANSPARENT_DATA).ToString()
                  },
                   new KeyValueModel
                  {
                      Name = ResourceHelper.FindKey("TransportDataTypeCustom"),
                      Value = (TransparentPortDataType.USER_CUSTOM_TRANSPARENT_DATA).ToString()
                  }
            };
        }

        private void InitCmd()
        {
            this.LoadCommand = new DelegateCommand(() =>
            {
                this.DataType = (TransparentPortDataType.GNSS_MDULE_GPS_DATA).ToString();
            });

            SetCommand = new DelegateCommand(() =>
            {
                var requestModel = new DownlinkModel()
                {
                    Cmd = "transparentPort",
                    DevIdnos = this.DevID
                };

                try
                {
                    // If no type is selected, the request is sent with DataType left at its
                    // default value.
                    if (!string.IsNullOrEmpty(this.DataType))
                    {
                        requestModel.DataType = int.Parse(this.DataType);
                        // For the custom entry the selected constant is replaced by the user's
                        // number, while every other type is range-checked as it is. For example,
                        // choosing custom with CustomDataType 300 sets the out-of-range message
                        // and sends nothing.
                        if (requestModel.DataType == TransparentPortDataType.USER_CUSTOM_TRANSPARENT_DATA)
                        {
                            if (this.CustomDataType < 0 || this.CustomDataType > 255)
                            {
                                this.TipMsg = ResourceHelper.FindKey("Jt808DownlinkDataMsgTypeOutOfRange");
                                return;
                            }
                            requestModel.DataType = CustomDataType;
                        }
                        else if (requestModel.DataType < 0 || requestModel.DataType > 255)
                        {
                            this.TipMsg = ResourceHelper.FindKey("Jt808DownlinkDataMsgTypeOutOfRange");
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                    // A DataType string that is not a valid integer makes int.Parse throw; that is
                    // reported as abnormal content and nothing is sent.
                    this.TipMsg = ResourceHelper.FindKey("Jt808DownlinkDataContentAbnormal");
                    return;
                }

                // In hex mode null content is treated as empty and gives an empty hex string;
                // plain mode passes Content through unchanged, null included.
                requestModel.Content = this.IsNormalText ? this.Content : StringToHexString(this.Content ?? string.Empty, Encoding.Default);
                iJt808NetService.WebSocketRequest(requestModel, (data) =>
                {
                    // Only the reply's ErrorCode is read, and zero means success.
                    var responseModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);
                    if (responseModel.ErrorCode == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }, () =>
                {
                    this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail") });
                }, 30000);
            });
        }

        /// <summary>
        /// 构成单字节的十六进制字符
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encode">编码方式幅值:Unicode,UTF8,UTF7,ASCII等</param>
        /// <returns></returns>
        private string StringToHexString(string s, Encoding encode)
        {
            // The bytes depend on the platform's default encoding; ASCII characters give one byte
            // each.
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程字节数组
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)//逐字节变为16进制字符
            {
                // Convert.ToString with base 16 gives lowercase digits without padding, so each
                // byte is left-padded to two digits. For example, "A\n" gives bytes 0x41 and 0x0A,
                // which become "410a".
                result += Convert.ToString(b[i], 16).PadLeft(2, '0');
            }
            return result;
        }
    }
}
