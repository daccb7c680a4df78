/*
 * Bindable holder for driving recorder information: execution flag, manufacturer and product
 * names, serial numbers, plate and VIN text, pulse coefficient, first install time, the unique
 * code and its signed Base64 form. Every property except RecorderUniqueCodeBase64 stores its value
 * through ObservableBase.SetProperty with a literal name, so bound views refresh on change.
 * RecorderUniqueCodeBase64 is a plain auto-property, so setting it raises no notification. Values
 * are kept exactly as given, with no parsing, range checks or conversion between fields.
 */
using NewClientWpf.Infrastructure;
using System;
using System.Text;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class DrivingRecorderModel : ObservableBase
    {
        /// <summary>
        /// Backing field for Flag. It is 0 until set, so an unfilled model holds neither of the
        /// documented values 1 or 2.
        /// </summary>
        private int _flag;
        /// <summary>
        /// 执行标志 ( JT/T 794-2019 说明 (79 03 or 79 02)  1: Enable | 2:  Disable)
        /// 79 03 = "2019";
        /// 79 02 = "2014";
        /// </summary>
        public int Flag
        {
            get
            {
                return _flag;
            }
            set
            {
                // Any integer is accepted, and the setter does not restrict Flag to the documented
                // values.
                this.SetProperty<int>(ref _flag, value, "Flag");
            }
        }

        private string _mfShortName;
        /// <summary>
        /// 生产厂商简称
        /// </summary>
        public string MfShortName
        {
            get
            {
                return _mfShortName;
            }
            set
            {
                this.SetProperty<string>(ref _mfShortName, value, "MfShortName");
            }
        }

        private string _pmShortName;
        /// <summary>
        /// 产品简称
        /// </summary>
        public string PmShortName
        {
            get
            {
                return _pmShortName;
            }
            set
            {
                this.SetProperty<string>(ref _pmShortName, value, "PmShortName");
            }
        }

        private string _productSn;
        /// <summary>
        /// 产品唯一编号
        /// </summary>
        public string ProductSn
        {
            get
            {
                return _productSn;
            }
            set
            {
                // ProductSn and SeqNo are separate fields, and nothing here derives one from the
                // other.
                this.SetProperty<string>(ref _productSn, value, "ProductSn");
            }
        }

        private string _mfName;
        /// <summary>
        /// 生产厂商全称
        /// </summary>
        public string MfName
        {
            get
            {
                return _mfName;
            }
            set
            {
                this.SetProperty<string>(ref _mfName, value, "MfName");
            }
        }

        private string _productModel;
        /// <summary>
        /// 产品完整型号
        /// </summary>
        public string ProductModel
        {
            get
            {
                return _productModel;
            }
            set
            {
                this.SetProperty<string>(ref _productModel, value, "ProductModel");
            }
        }

        /// <summary>
        /// CreateDate is kept as text rather than DateTime, unlike FirstInstallTime, so its format
        /// is whatever the caller supplies.
        /// </summary>
        private string _createDate;
        /// <summary>
        /// 产品生产日期
        /// </summary>
        public string CreateDate
        {
            get
            {
                return _createDate;
            }
            set
            {
                this.SetProperty<string>(ref _createDate, value, "CreateDate");
            }
        }

        private string _plateIdNo;
        /// <summary>
        /// Ascii 车牌号
        /// </summary>
        public string PlateIdNo
        {
            get
            {
                return _plateIdNo;
            }
            set
            {
                this.SetProperty<string>(ref _plateIdNo, value, "PlateIdNo");
            }
        }

        private string _plateIdNoType;
        /// <summary>
        /// 车牌分类
        /// </summary>
        public string PlateIdNoType
        {
            get
            {
                return _plateIdNoType;
            }
            set
            {
                this.SetProperty<string>(ref _plateIdNoType, value, "PlateIdNoType");
            }
        }

        private string _vin;
        /// <summary>
        /// Vin 车辆标识码 Ascii
        /// </summary>
        public string Vin
        {
            get
            {
                return _vin;
            }
            set
            {
                this.SetProperty<string>(ref _vin, value, "Vin");
            }
        }

        private string _seqNo;
        /// <summary>
        /// 产品序列号 Ascii
        /// </summary>
        public string SeqNo
        {
            get
            {
                return _seqNo;
            }
            set
            {
                this.SetProperty<string>(ref _seqNo, value, "SeqNo");
            }
        }

        /// <summary>
        /// Backing field for PulseCoefficient, a plain int stored as given with no unit conversion.
        /// </summary>
        private int _pulseCoefficient;
        /// <summary>
        /// 脉冲系数
        /// </summary>
        public int PulseCoefficient
        {
            get
            {
                return _pulseCoefficient;
            }
            set
            {
                this.SetProperty<int>(ref _pulseCoefficient, value, "PulseCoefficient");
            }
        }

        /// <summary>
        /// Backing field for FirstInstallTime. Because DateTime is a value type, it holds
        /// DateTime.MinValue until set and can never be null.
        /// </summary>
        private DateTime _firstInstallTime;
        /// <summary>
        /// 初次安装日期
        /// </summary>
        public DateTime FirstInstallTime
        {
            get
            {
                return _firstInstallTime;
            }
            set
            {
                this.SetProperty<DateTime>(ref _firstInstallTime, value, "FirstInstallTime");
            }
        }

        /// <summary>
        /// Backing field for Salt. It is declared public, so writing it directly bypasses
        /// SetProperty and raises no change notification.
        /// </summary>
        public string _salt;
        /// <summary>
        /// 行驶记录仪唯一性编码 有效值范围 19 位[0-18]
        /// </summary>
        public string Salt
        {
            get
            {
                return _salt;
            }
            set
            {
                // The setter stores a string of any length. The 19-character range in the doc
                // comment is not checked here, so callers must supply a valid code.
                this.SetProperty<string>(ref _salt, value, "Salt");
            }
        }

        /// <summary>
        /// 装备唯一性编码密文
        /// 1.使用国产相应等级的核心安全芯片对【唯一性编码明文】进行数字签名。
        /// 2.base64 编码
        /// </summary>
        public string RecorderUniqueCodeBase64 { get; set; }
    }
}
