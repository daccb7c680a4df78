/*
 * Holds a device's center-network, MSSet and IVMSParaSet parameters as string properties, loads
 * them from a configuration text and writes back a section-grouped text of values. LoadParams
 * stores the raw text and parses it into a name-to-value dictionary through GetSrcParamDict. It
 * then assigns, by reflection, every public property whose name matches a key, so the setters run
 * and derive view flags such as IsSecEnable, IsThirdEnable or ShowWifiIp. FormatParams later
 * re-parses the stored text and groups tagged properties by their ParamBlock section. Under a
 * "[section]" header it emits each key that existed in the loaded text, either all of them or only
 * those whose value changed. In domain mode the security-platform address lives in
 * SecDomain/SecDomain2 but is read and written under the SecCenterIP/SecCenterIP2 keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// View model whose public properties mirror configuration keys one to one by name. Properties
    /// tagged with ParamBlock are the persisted ones, and the attribute value names the section
    /// they are written under. Untagged bool properties such as IsSecEnable, IsThirdEnable or
    /// ShowWifiIp are derived view state that setters and LoadParams keep in step with the text
    /// values. Changing a tagged setter can therefore also change flags the view depends on.
    /// </summary>
    public class NetworkCenterModel : ModelBase, IOperateParams
    {
        #region 私有变量

        /// <summary>
        /// Becomes true only at the end of a LoadParams call that received non-empty text. After
        /// that, every further LoadParams call returns at once, so a second configuration text
        /// never overwrites values already loaded into this instance.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Backing fields for the MSSet section. The numbered MsProcotolType fields are separate
        /// values, and no code in this class ties one to another.
        /// </summary>
        private string _msAuthentication;

        private string _msProcotolType;

        private string _msProcotolType2;

        private string _msProcotolType3;

        private string _msProcotolType4;

        private string _msProcotolType5;

        private string _msProcotolType6;

        private string _msProcotolType8;

        private string _msProcotolType9;

        /// <summary>
        /// Backing fields for the CenterNetWork section start here. They hold the raw text values,
        /// so ports and mode flags are strings such as "0" or "1", not numbers.
        /// </summary>
        private string _centerIP;

        private string _centerIPBak;

        private string _contrlPort;

        private string _contrlPortBak;

        private string _centerProtocol;

        private string _dnsIp;

        private string _domainName;

        private string _domainNameBak;

        private string _interComIP;

        private string _interComPort;

        private string _wifiServerIP;

        private string _wifiServerPort;

        private string _wifiDomain;

        private string _wifiDomain2;

        private string _wifiServerIP2;

        private string _wifiServerPort2;

        private string _jTCenterIP;

        private string _jTContrlPort;

        private string _jTCenterIP2;

        private string _JtDominMode;

        private string _JTDomain;

        private string _JTDomain2;

        private string _jTContrlPort2;

        /// <summary>
        /// Exact text last handed to LoadParams. FormatParams parses it again on every call, so it
        /// is the baseline that decides which keys may be written and which values count as
        /// changed. It stays null until LoadParams receives non-empty text.
        /// </summary>
        private string _prevCfgStr;

        // 安全平台
        private string _secCenServerFlag;

        /// <summary>
        /// Holds "1" for domain mode of the security platform. In that mode LoadParams puts the
        /// address values into _secDomain and _secDomain2 and leaves the two IP fields unassigned.
        /// </summary>
        private string _secJtDominMode;

        private string _secCenterIP;

        private string _secContrlPort;

        private string _secCenterIP2;

        private string _secContrlPort2;

        /// <summary>
        /// Authentication codes are copied to and from the text as they are. Their names contain
        /// neither domain nor domin, so LoadParams does not trim them.
        /// </summary>
        private string _authenCode;

        private string _jTAuthCode;

        //RTK
        private string _RTKServerIp;
        private string _RTKServerPort;
        private string _RTKUser;
        private string _RTKPassword;
        private string _RTKAccessPoints;

        /// <summary>
        /// Security-platform domain used in domain mode. It has no ParamBlock, so FormatParams
        /// never writes it under its own name; its value goes out under the SecCenterIP key
        /// instead.
        /// </summary>
        private string _secDomain;

        private string _secDomain2;

        /// <summary>
        /// Derived from SecCenServerFlag: true exactly when that flag's text is "1".
        /// </summary>
        private bool _isSecEnable;

        // 控件状态
        private bool _showCenterIpBak;

        /// <summary>
        /// Set by LoadParams from a literal search of the text. When false, it forces both Wi-Fi
        /// visibility flags off after loading.
        /// </summary>
        private bool _hasWifiIp;

        /// <summary>
        /// The Show fields hold view state only. CenterProtocol rewrites them whenever HasCenterBak
        /// is true, and none of them is ever written to the configuration text.
        /// </summary>
        private bool _showWifiDomainName;

        private bool _showWifiIp;

        private bool _showDomainNameBak;

        private bool _showCenterPortBak;

        // 扩展接口
        private bool _isThirdEnable;

        /// <summary>
        /// Switch text for the third extension interface; _isThirdEnable mirrors it as a bool.
        /// </summary>
        private string _ThirdBbSwitch;

        private string _ThirdBbIPDominMode;

        private string _ThirdBbNetMode; // 优先级：0：有线、1：串口、2：无线AP、3：车载平台置顶

        private string _ThirdBbIP;

        private string _ThirdBbPort;

        private string _ThirdBbIP2;

        private string _ThirdBbPort2;

        private string _ThirdBbDomin;

        private string _ThirdBbDomin2;

        private string _ThirdBbAuthCode;

        // ai服务器
        private string _aiBoxServerIP;

        private string _aiBoxServerPort;

        private string _aiBoxSrvHttpPort;

        /// <summary>
        /// Each of the fourth to ninth extension interfaces repeats the third one's layout. Each
        /// has an enable bool derived from its Switch text, then mode, net mode, two addresses, two
        /// ports, two domains and an auth code.
        /// </summary>
        private bool _isFourthEnable;

        private string _FourthBbSwitch;

        private string _FourthBbIPDominMode;

        private string _FourthBbNetMode;

        private string _FourthBbIP;

        private string _FourthBbPort;

        private string _FourthBbIP2;

        private string _FourthBbPort2;

        private string _FourthBbDomin;

        private string _FourthBbDomin2;

        private string _FourthBbAuthCode;

        private bool _isFifthEnable;

        private string _FifthBbSwitch;

        private string _FifthBbIPDominMode;

        private string _FifthBbNetMode;

        private string _FifthBbIP;

        private string _FifthBbPort;

        private string _FifthBbIP2;

        private string _FifthBbPort2;

        private string _FifthBbDomin;

        private string _FifthBbDomin2;

        private string _FifthBbAuthCode;

        private bool _isSixthEnable;

        private string _SixthBbSwitch;

        private string _SixthBbIPDominMode;

        private string _SixthBbNetMode;

        private string _SixthBbIP;

        private string _SixthBbPort;

        private string _SixthBbIP2;

        private string _SixthBbPort2;

        private string _SixthBbDomin;

        private string _SixthBbDomin2;

        private string _SixthBbAuthCode;

        private bool _isSeventhEnable;

        private string _SeventhBbSwitch;

        private string _SeventhBbIPDominMode;

        private string _SeventhBbNetMode;

        private string _SeventhBbIP;

        private string _SeventhBbPort;

        private string _SeventhBbIP2;

        private string _SeventhBbPort2;

        private string _SeventhBbDomin;

        private string _SeventhBbDomin2;

        private string _SeventhBbAuthCode;

        private bool _isEighthEnable;

        private string _EighthBbSwitch;

        private string _EighthBbIPDominMode;

        private string _EighthBbNetMode;

        private string _EighthBbIP;

        private string _EighthBbPort;

        private string _EighthBbIP2;

        private string _EighthBbPort2;

        private string _EighthBbDomin;

        private string _EighthBbDomin2;

        private string _EighthBbAuthCode;

        private bool _isNinthEnable;

        private string _NinthBbSwitch;

        private string _NinthBbIPDominMode;

        private string _NinthBbNetMode;

        private string _NinthBbIP;

        private string _NinthBbPort;

        private string _NinthBbIP2;

        private string _NinthBbPort2;

        private string _NinthBbDomin;

        private string _NinthBbDomin2;

        private string _NinthBbAuthCode;

        /// <summary>
        /// The 905 server group has an IP/domain mode, two address/port pairs and two domains but
        /// no switch, so no derived enable flag exists for it.
        /// </summary>
        private string _net905ServerIPDominMode;

        private string _net905ServerIP;

        private string _net905ServerPort;

        private string _net905ServerIP2;

        private string _net905ServerPort2;

        private string _net905ServerDomin;

        private string _net905ServerDomin2;

        /// <summary>
        /// LoadParams sets this to "0" when the text leaves it empty or absent.
        /// </summary>
        private string _MapUpdSrvDomainMode;

        private string _mapUpdateSrvIP;

        private string _mapUpdateSrvDomain;

        private string _mapUpdateSrvHttpPort;

        private string _AIBoxIP;

        private string _AIBoxPort;

        /// <summary>
        /// A plain stored string; unlike the Switch values it drives no bool.
        /// </summary>
        private string _ServerEnable;

        /// <summary>
        /// Mirrors _DataCollectionSwitch the same way the extension enable flags mirror their
        /// switches.
        /// </summary>
        private bool _isDataCollectEnable;

        private string _DataCollectionSwitch;

        private string _DataCollectionIPDominMode;

        private string _DataCollectionIP;

        private string _DataCollectionDomin;

        private string _DataCollectionPort;

        // MSS
        private string _provinceProtocol;
        private string _provinceProtocol2;
        private string _provinceProtocol3;
        private string _provinceProtocol4;
        private string _provinceProtocol5;
        private string _provinceProtocol6;
        private string _provinceProtocol7;
        private string _provinceProtocol8;
        private string _provinceProtocol9;

        //IVMS参数设置
        private string _ivmsAlarmInfoUpload;
        private string _ivmsAttachUpload;

        //白名单
        private string _whiteListIp0;
        private string _whiteListIp1;
        private string _whiteListIp2;
        private string _whiteListIp3;
        private string _whiteListIp4;
        private string _whiteListIp5;

        //JK12
        private string _JK12UpgradeServerIp;
        private string _JK12UpgradeServerPort;

        //是否开启出租车app
        private string _isOpenTaxiApp;

        #endregion

        #region 属性

        // 中心/wifi平台信息
        [ParamBlock("CenterNetWork")]
        public string CenterIP
        {
            get { return _centerIP; }
            // Every persisted setter stores through the base class's RaisePropertyChanged, passing
            // the backing field by ref. LoadParams assigns through these same setters by
            // reflection, so loading raises the same notifications and side effects as a user
            // edit.
            set { RaisePropertyChanged(() => CenterIP, ref _centerIP, value); }
        }

        /// <summary>
        /// The ParamBlock value is the section name FormatParams groups by. A property without it
        /// is never written out, whatever its value.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string CenterIPBak
        {
            get { return _centerIPBak; }
            set { RaisePropertyChanged(() => CenterIPBak, ref _centerIPBak, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ContrlPort
        {
            get { return _contrlPort; }
            set { RaisePropertyChanged(() => ContrlPort, ref _contrlPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ContrlPortBak
        {
            get { return _contrlPortBak; }
            set { RaisePropertyChanged(() => ContrlPortBak, ref _contrlPortBak, value); }
        }

        /// <summary>
        /// 0：ip，1：域名
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string CenterProtocol
        {
            get { return _centerProtocol; }
            set
            {
                // The visibility flags below are derived from the incoming value, not from the
                // stored field, and only when HasCenterBak is true; otherwise they are left as
                // they were.
                RaisePropertyChanged(() => CenterProtocol, ref _centerProtocol, value);
                // 该判断将此前配置文件中没有备用平台与主平台信息的情况区分开
                if (HasCenterBak)
                {
                    // Worked example with HasCenterBak true: "0" makes ShowWifiIp and
                    // ShowCenterIpBak true and both domain flags false, and "1" gives the reverse.
                    // Any other text, such as "" or "2", turns all four off. During LoadParams
                    // this runs before HasWifiIp is computed, so the Wi-Fi flags may still be
                    // forced off afterwards.
                    ShowWifiIp = value == "0" ? true : false;
                    ShowCenterIpBak = value == "0" ? true : false;
                    ShowDomainNameBak = value == "1" ? true : false;
                    // The backup port flag is set true in every mode, so this setter never turns
                    // it off.
                    ShowCenterPortBak = true;
                    ShowWifiDomainName = value == "1" ? true : false;
                }
            }
        }

        [ParamBlock("CenterNetWork")]
        public string DnsIp
        {
            get { return _dnsIp; }
            set { RaisePropertyChanged(() => DnsIp, ref _dnsIp, value); }
        }

        /// <summary>
        /// Every property whose name contains domain or domin, in any letter case, is trimmed and
        /// stripped of control characters by LoadParams before it reaches its setter. This one and
        /// DomainNameBak qualify.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string DomainName
        {
            get { return _domainName; }
            set { RaisePropertyChanged(() => DomainName, ref _domainName, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string DomainNameBak
        {
            get { return _domainNameBak; }
            set { RaisePropertyChanged(() => DomainNameBak, ref _domainNameBak, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string InterComIP
        {
            get { return _interComIP; }
            set { RaisePropertyChanged(() => InterComIP, ref _interComIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string InterComPort
        {
            get { return _interComPort; }
            set { RaisePropertyChanged(() => InterComPort, ref _interComPort, value); }
        }

        /// <summary>
        /// The Wi-Fi values are loaded and written whatever the Show flags say. LoadParams only
        /// clears ShowWifiIp and ShowWifiDomainName when the text lacks the exact "WifiSwitch = 1"
        /// string.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string WifiServerIP
        {
            get { return _wifiServerIP; }
            set { RaisePropertyChanged(() => WifiServerIP, ref _wifiServerIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WifiServerPort
        {
            get { return _wifiServerPort; }
            set { RaisePropertyChanged(() => WifiServerPort, ref _wifiServerPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WifiDomain
        {
            get { return _wifiDomain; }
            set { RaisePropertyChanged(() => WifiDomain, ref _wifiDomain, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WifiDomain2
        {
            get { return _wifiDomain2; }
            set { RaisePropertyChanged(() => WifiDomain2, ref _wifiDomain2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WifiServerIP2
        {
            get { return _wifiServerIP2; }
            set { RaisePropertyChanged(() => WifiServerIP2, ref _wifiServerIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WifiServerPort2
        {
            get { return _wifiServerPort2; }
            set { RaisePropertyChanged(() => WifiServerPort2, ref _wifiServerPort2, value); }
        }

        // JT平台信息
        [ParamBlock("CenterNetWork")]
        public string JTCenterIP
        {
            // The JT platform values are independent strings. Among them only JtDominMode gets a
            // default, applied near the end of LoadParams.
            get { return _jTCenterIP; }
            set { RaisePropertyChanged(() => JTCenterIP, ref _jTCenterIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string JTContrlPort
        {
            get { return _jTContrlPort; }
            set { RaisePropertyChanged(() => JTContrlPort, ref _jTContrlPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string JTCenterIP2
        {
            get { return _jTCenterIP2; }
            set { RaisePropertyChanged(() => JTCenterIP2, ref _jTCenterIP2, value); }
        }

        /// <summary>
        /// 0：ip，1：域名
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string JtDominMode
        {
            get { return _JtDominMode; }
            // After a load this is never empty, because LoadParams replaces a null or empty value
            // with "0".
            set { RaisePropertyChanged(() => JtDominMode, ref _JtDominMode, value); }
        }

        /// <summary>
        /// Cleaned on load like other domain-named properties, so surrounding spaces and inner tabs
        /// are gone before this setter runs.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string JTDomain
        {
            get { return _JTDomain; }
            set { RaisePropertyChanged(() => JTDomain, ref _JTDomain, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string JTDomain2
        {
            get { return _JTDomain2; }
            set { RaisePropertyChanged(() => JTDomain2, ref _JTDomain2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string JTContrlPort2
        {
            get { return _jTContrlPort2; }
            set { RaisePropertyChanged(() => JTContrlPort2, ref _jTContrlPort2, value); }
        }

        // 安全平台信息
        [ParamBlock("CenterNetWork")]
        public string SecCenServerFlag
        {
            get { return _secCenServerFlag; }
            set
            {
                RaisePropertyChanged(() => SecCenServerFlag, ref _secCenServerFlag, value);
                // Example: "1" makes IsSecEnable true, while "0", "" or null make it false. The
                // comparison is exact and this name is not trimmed on load, so " 1" also gives
                // false.
                IsSecEnable = SecCenServerFlag == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SecJtDominMode
        {
            get { return _secJtDominMode; }
            set
            {
                RaisePropertyChanged(() => SecJtDominMode, ref _secJtDominMode, value);
                // In domain mode ("1") the current non-empty IP values are copied into SecDomain
                // and SecDomain2, so switching to domain mode carries over what was entered.
                // Switching back to "0" copies nothing and leaves the domain fields as they were.
                if (SecJtDominMode == "1")
                {
                    // An empty IP is not copied, so an existing domain value is kept rather than
                    // blanked.
                    if (!string.IsNullOrEmpty(SecCenterIP))
                    {
                        SecDomain = SecCenterIP;
                    }
                    if (!string.IsNullOrEmpty(SecCenterIP2))
                    {
                        SecDomain2 = SecCenterIP2;
                    }
                    
                }
                
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SecCenterIP
        {
            get { return _secCenterIP; }
            set
            {
                RaisePropertyChanged(() => SecCenterIP, ref _secCenterIP, value);
                // While in domain mode, each non-empty edit of this address is mirrored into
                // SecDomain. That keeps SecDomain equal to what FormatParams will write for the
                // SecCenterIP key.
                if (SecJtDominMode == "1" && !string.IsNullOrEmpty(SecCenterIP))
                {
                    SecDomain = SecCenterIP;
                }
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SecContrlPort
        {
            get { return _secContrlPort; }
            set { RaisePropertyChanged(() => SecContrlPort, ref _secContrlPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SecCenterIP2
        {
            get { return _secCenterIP2; }
            set
            {
                RaisePropertyChanged(() => SecCenterIP2, ref _secCenterIP2, value);
                // Same mirroring for the second address, into SecDomain2.
                if (SecJtDominMode == "1" && !string.IsNullOrEmpty(SecCenterIP2))
                {
                    SecDomain2 = SecCenterIP2;
                }
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SecContrlPort2
        {
            get { return _secContrlPort2; }
            set { RaisePropertyChanged(() => SecContrlPort2, ref _secContrlPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string AuthenCode
        {
            get { return _authenCode; }
            set { RaisePropertyChanged(() => AuthenCode, ref _authenCode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string JTAuthCode
        {
            get { return _jTAuthCode; }
            set { RaisePropertyChanged(() => JTAuthCode, ref _jTAuthCode, value); }
        }

        //RTK
        [ParamBlock("CenterNetWork")]
        public string RTKServerIp
        {
            get { return _RTKServerIp; }
            set { RaisePropertyChanged(() => RTKServerIp, ref _RTKServerIp, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string RTKServerPort
        {
            get { return _RTKServerPort; }
            set { RaisePropertyChanged(() => RTKServerPort, ref _RTKServerPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string RTKUser
        {
            get { return _RTKUser; }
            set { RaisePropertyChanged(() => RTKUser, ref _RTKUser, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string RTKPassword
        {
            get { return _RTKPassword; }
            set { RaisePropertyChanged(() => RTKPassword, ref _RTKPassword, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string RTKAccessPoints
        {
            get { return _RTKAccessPoints; }
            set { RaisePropertyChanged(() => RTKAccessPoints, ref _RTKAccessPoints, value); }
        }

        /// <summary>
        /// Untagged, so FormatParams skips it as a key of its own. LoadParams fills it from the
        /// SecCenterIP key, unchanged and uncleaned, only when SecJtDominMode is "1".
        /// </summary>
        public string SecDomain
        {
            get { return _secDomain; }
            set { RaisePropertyChanged(() => SecDomain, ref _secDomain, value); }
        }

        /// <summary>
        /// Counterpart of SecDomain, fed from and written under the SecCenterIP2 key.
        /// </summary>
        public string SecDomain2
        {
            get { return _secDomain2; }
            set { RaisePropertyChanged(() => SecDomain2, ref _secDomain2, value); }
        }

        public bool IsSecEnable
        {
            get { return _isSecEnable; }
            // View flag written with the base class's Set rather than RaisePropertyChanged, as are
            // all the derived bool properties. It is untagged and never written to the text.
            set { Set(() => IsSecEnable, ref _isSecEnable, value); }
        }


        #endregion

        #region 控件状态

        /// <summary>
        /// Changed only by the CenterProtocol setter, and only while HasCenterBak is true.
        /// </summary>
        public bool ShowCenterIpBak
        {
            get { return _showCenterIpBak; }
            set { Set(() => ShowCenterIpBak, ref _showCenterIpBak, value); }
        }

        /// <summary>
        /// 配置文件中包含wifi平台ip和端口的设置
        /// </summary>
        public bool HasWifiIp
        {
            get { return _hasWifiIp; }
            // Assigned once per successful load from a literal text match; no other code in this
            // class changes it.
            set { Set(() => HasWifiIp, ref _hasWifiIp, value); }
        }

        /// <summary>
        /// Set by CenterProtocol and cleared by LoadParams when HasWifiIp is false.
        /// </summary>
        public bool ShowWifiDomainName
        {
            get { return _showWifiDomainName; }
            set { Set(() => ShowWifiDomainName, ref _showWifiDomainName, value); }
        }

        public bool ShowWifiIp
        {
            get { return _showWifiIp; }
            set { Set(() => ShowWifiIp, ref _showWifiIp, value); }
        }

        public bool ShowDomainNameBak
        {
            get { return _showDomainNameBak; }
            set { Set(() => ShowDomainNameBak, ref _showDomainNameBak, value); }
        }

        public bool ShowCenterPortBak
        {
            get { return _showCenterPortBak; }
            set { Set(() => ShowCenterPortBak, ref _showCenterPortBak, value); }
        }

        /// <summary>
        /// 配置文件中包含了备用平台ip地址
        /// </summary>
        public bool HasCenterBak { get; private set; }

        #endregion

        #region 扩展接口

        /// <summary>
        /// Derived: the ThirdBbSwitch setter assigns it, so it is true exactly when that switch
        /// text is "1".
        /// </summary>
        public bool IsThirdEnable
        {
            get { return _isThirdEnable; }
            set { Set(() => IsThirdEnable, ref _isThirdEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbSwitch
        {
            get { return _ThirdBbSwitch; }
            set
            {
                RaisePropertyChanged(() => ThirdBbSwitch, ref _ThirdBbSwitch, value);
                // Example: loading "ThirdBbSwitch = 1" yields "1" and IsThirdEnable true. "0" or
                // an empty value leave it false, and a missing key never calls this setter, so the
                // flag keeps its default false.
                IsThirdEnable = ThirdBbSwitch == "1" ? true : false;
            }
        }

        /// <summary>
        /// The name contains "domin", so LoadParams trims and cleans this mode value like a domain
        /// name. The same holds for every IPDominMode property and for the DomainMode names.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string ThirdBbIPDominMode
        {
            get { return _ThirdBbIPDominMode; }
            set { RaisePropertyChanged(() => ThirdBbIPDominMode, ref _ThirdBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbNetMode
        {
            get { return _ThirdBbNetMode; }
            set { RaisePropertyChanged(() => ThirdBbNetMode, ref _ThirdBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbIP
        {
            get { return _ThirdBbIP; }
            set { RaisePropertyChanged(() => ThirdBbIP, ref _ThirdBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbPort
        {
            get { return _ThirdBbPort; }
            set { RaisePropertyChanged(() => ThirdBbPort, ref _ThirdBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbIP2
        {
            get { return _ThirdBbIP2; }
            set { RaisePropertyChanged(() => ThirdBbIP2, ref _ThirdBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbPort2
        {
            get { return _ThirdBbPort2; }
            set { RaisePropertyChanged(() => ThirdBbPort2, ref _ThirdBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbDomin
        {
            get { return _ThirdBbDomin; }
            set { RaisePropertyChanged(() => ThirdBbDomin, ref _ThirdBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbDomin2
        {
            get { return _ThirdBbDomin2; }
            set { RaisePropertyChanged(() => ThirdBbDomin2, ref _ThirdBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ThirdBbAuthCode
        {
            get { return _ThirdBbAuthCode; }
            set { RaisePropertyChanged(() => ThirdBbAuthCode, ref _ThirdBbAuthCode, value); }
        }

        /// <summary>
        /// AI box server address and two ports, stored as strings with no derived state.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string AIBoxServerIP
        {
            get { return _aiBoxServerIP; }
            set { RaisePropertyChanged(() => AIBoxServerIP, ref _aiBoxServerIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string AIBoxServerPort
        {
            get { return _aiBoxServerPort; }
            set { RaisePropertyChanged(() => AIBoxServerPort, ref _aiBoxServerPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string AIBoxSrvHttpPort
        {
            get { return _aiBoxSrvHttpPort; }
            set { RaisePropertyChanged(() => AIBoxSrvHttpPort, ref _aiBoxSrvHttpPort, value); }
        }

        /// <summary>
        /// Derived from FourthBbSwitch exactly as IsThirdEnable is from ThirdBbSwitch.
        /// </summary>
        public bool IsFourthEnable
        {
            get { return _isFourthEnable; }
            set { Set(() => IsFourthEnable, ref _isFourthEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbSwitch
        {
            get { return _FourthBbSwitch; }
            set
            {
                RaisePropertyChanged(() => FourthBbSwitch, ref _FourthBbSwitch, value);
                // Only the exact text "1" enables the fourth interface.
                IsFourthEnable = FourthBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbIPDominMode
        {
            get { return _FourthBbIPDominMode; }
            set { RaisePropertyChanged(() => FourthBbIPDominMode, ref _FourthBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbNetMode
        {
            get { return _FourthBbNetMode; }
            set { RaisePropertyChanged(() => FourthBbNetMode, ref _FourthBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbIP
        {
            get { return _FourthBbIP; }
            set { RaisePropertyChanged(() => FourthBbIP, ref _FourthBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbPort
        {
            get { return _FourthBbPort; }
            set { RaisePropertyChanged(() => FourthBbPort, ref _FourthBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbIP2
        {
            get { return _FourthBbIP2; }
            set { RaisePropertyChanged(() => FourthBbIP2, ref _FourthBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbPort2
        {
            get { return _FourthBbPort2; }
            set { RaisePropertyChanged(() => FourthBbPort2, ref _FourthBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbDomin
        {
            get { return _FourthBbDomin; }
            set { RaisePropertyChanged(() => FourthBbDomin, ref _FourthBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbDomin2
        {
            get { return _FourthBbDomin2; }
            set { RaisePropertyChanged(() => FourthBbDomin2, ref _FourthBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FourthBbAuthCode
        {
            get { return _FourthBbAuthCode; }
            set { RaisePropertyChanged(() => FourthBbAuthCode, ref _FourthBbAuthCode, value); }
        }

        public bool IsFifthEnable
        {
            get { return _isFifthEnable; }
            set { Set(() => IsFifthEnable, ref _isFifthEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbSwitch
        {
            get { return _FifthBbSwitch; }
            set
            {
                RaisePropertyChanged(() => FifthBbSwitch, ref _FifthBbSwitch, value);
                // Fifth interface: "1" gives IsFifthEnable true, anything else false.
                IsFifthEnable = FifthBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbIPDominMode
        {
            get { return _FifthBbIPDominMode; }
            set { RaisePropertyChanged(() => FifthBbIPDominMode, ref _FifthBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbNetMode
        {
            get { return _FifthBbNetMode; }
            set { RaisePropertyChanged(() => FifthBbNetMode, ref _FifthBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbIP
        {
            get { return _FifthBbIP; }
            set { RaisePropertyChanged(() => FifthBbIP, ref _FifthBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbPort
        {
            get { return _FifthBbPort; }
            set { RaisePropertyChanged(() => FifthBbPort, ref _FifthBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbIP2
        {
            get { return _FifthBbIP2; }
            set { RaisePropertyChanged(() => FifthBbIP2, ref _FifthBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbPort2
        {
            get { return _FifthBbPort2; }
            set { RaisePropertyChanged(() => FifthBbPort2, ref _FifthBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbDomin
        {
            get { return _FifthBbDomin; }
            set { RaisePropertyChanged(() => FifthBbDomin, ref _FifthBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbDomin2
        {
            get { return _FifthBbDomin2; }
            set { RaisePropertyChanged(() => FifthBbDomin2, ref _FifthBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string FifthBbAuthCode
        {
            get { return _FifthBbAuthCode; }
            set { RaisePropertyChanged(() => FifthBbAuthCode, ref _FifthBbAuthCode, value); }
        }

        public bool IsSixthEnable
        {
            get { return _isSixthEnable; }
            set { Set(() => IsSixthEnable, ref _isSixthEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbSwitch
        {
            get { return _SixthBbSwitch; }
            set
            {
                RaisePropertyChanged(() => SixthBbSwitch, ref _SixthBbSwitch, value);
                // Sixth interface follows the same "1"-only rule for IsSixthEnable.
                IsSixthEnable = SixthBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbIPDominMode
        {
            get { return _SixthBbIPDominMode; }
            set { RaisePropertyChanged(() => SixthBbIPDominMode, ref _SixthBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbNetMode
        {
            get { return _SixthBbNetMode; }
            set { RaisePropertyChanged(() => SixthBbNetMode, ref _SixthBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbIP
        {
            get { return _SixthBbIP; }
            set { RaisePropertyChanged(() => SixthBbIP, ref _SixthBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbPort
        {
            get { return _SixthBbPort; }
            set { RaisePropertyChanged(() => SixthBbPort, ref _SixthBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbIP2
        {
            get { return _SixthBbIP2; }
            set { RaisePropertyChanged(() => SixthBbIP2, ref _SixthBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbPort2
        {
            get { return _SixthBbPort2; }
            set { RaisePropertyChanged(() => SixthBbPort2, ref _SixthBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbDomin
        {
            get { return _SixthBbDomin; }
            set { RaisePropertyChanged(() => SixthBbDomin, ref _SixthBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbDomin2
        {
            get { return _SixthBbDomin2; }
            set { RaisePropertyChanged(() => SixthBbDomin2, ref _SixthBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SixthBbAuthCode
        {
            get { return _SixthBbAuthCode; }
            set { RaisePropertyChanged(() => SixthBbAuthCode, ref _SixthBbAuthCode, value); }
        }

        public bool IsSeventhEnable
        {
            get { return _isSeventhEnable; }
            set { Set(() => IsSeventhEnable, ref _isSeventhEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbSwitch
        {
            get { return _SeventhBbSwitch; }
            set
            {
                RaisePropertyChanged(() => SeventhBbSwitch, ref _SeventhBbSwitch, value);
                // Seventh interface: IsSeventhEnable tracks whether this text equals "1".
                IsSeventhEnable = SeventhBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbIPDominMode
        {
            get { return _SeventhBbIPDominMode; }
            set { RaisePropertyChanged(() => SeventhBbIPDominMode, ref _SeventhBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbNetMode
        {
            get { return _SeventhBbNetMode; }
            set { RaisePropertyChanged(() => SeventhBbNetMode, ref _SeventhBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbIP
        {
            get { return _SeventhBbIP; }
            set { RaisePropertyChanged(() => SeventhBbIP, ref _SeventhBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbPort
        {
            get { return _SeventhBbPort; }
            set { RaisePropertyChanged(() => SeventhBbPort, ref _SeventhBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbIP2
        {
            get { return _SeventhBbIP2; }
            set { RaisePropertyChanged(() => SeventhBbIP2, ref _SeventhBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbPort2
        {
            get { return _SeventhBbPort2; }
            set { RaisePropertyChanged(() => SeventhBbPort2, ref _SeventhBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbDomin
        {
            get { return _SeventhBbDomin; }
            set { RaisePropertyChanged(() => SeventhBbDomin, ref _SeventhBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbDomin2
        {
            get { return _SeventhBbDomin2; }
            set { RaisePropertyChanged(() => SeventhBbDomin2, ref _SeventhBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string SeventhBbAuthCode
        {
            get { return _SeventhBbAuthCode; }
            set { RaisePropertyChanged(() => SeventhBbAuthCode, ref _SeventhBbAuthCode, value); }
        }

        public bool IsEighthEnable
        {
            get { return _isEighthEnable; }
            set { Set(() => IsEighthEnable, ref _isEighthEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbSwitch
        {
            get { return _EighthBbSwitch; }
            set
            {
                RaisePropertyChanged(() => EighthBbSwitch, ref _EighthBbSwitch, value);
                // Eighth interface: IsEighthEnable tracks whether this text equals "1".
                IsEighthEnable = EighthBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbIPDominMode
        {
            get { return _EighthBbIPDominMode; }
            set { RaisePropertyChanged(() => EighthBbIPDominMode, ref _EighthBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbNetMode
        {
            get { return _EighthBbNetMode; }
            set { RaisePropertyChanged(() => EighthBbNetMode, ref _EighthBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbIP
        {
            get { return _EighthBbIP; }
            set { RaisePropertyChanged(() => EighthBbIP, ref _EighthBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbPort
        {
            get { return _EighthBbPort; }
            set { RaisePropertyChanged(() => EighthBbPort, ref _EighthBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbIP2
        {
            get { return _EighthBbIP2; }
            set { RaisePropertyChanged(() => EighthBbIP2, ref _EighthBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbPort2
        {
            get { return _EighthBbPort2; }
            set { RaisePropertyChanged(() => EighthBbPort2, ref _EighthBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbDomin
        {
            get { return _EighthBbDomin; }
            set { RaisePropertyChanged(() => EighthBbDomin, ref _EighthBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbDomin2
        {
            get { return _EighthBbDomin2; }
            set { RaisePropertyChanged(() => EighthBbDomin2, ref _EighthBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string EighthBbAuthCode
        {
            get { return _EighthBbAuthCode; }
            set { RaisePropertyChanged(() => EighthBbAuthCode, ref _EighthBbAuthCode, value); }
        }

        public bool IsNinthEnable
        {
            get { return _isNinthEnable; }
            set { Set(() => IsNinthEnable, ref _isNinthEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbSwitch
        {
            get { return _NinthBbSwitch; }
            set
            {
                RaisePropertyChanged(() => NinthBbSwitch, ref _NinthBbSwitch, value);
                // Ninth interface: IsNinthEnable tracks whether this text equals "1".
                IsNinthEnable = NinthBbSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbIPDominMode
        {
            get { return _NinthBbIPDominMode; }
            set { RaisePropertyChanged(() => NinthBbIPDominMode, ref _NinthBbIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbNetMode
        {
            get { return _NinthBbNetMode; }
            set { RaisePropertyChanged(() => NinthBbNetMode, ref _NinthBbNetMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbIP
        {
            get { return _NinthBbIP; }
            set { RaisePropertyChanged(() => NinthBbIP, ref _NinthBbIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbPort
        {
            get { return _NinthBbPort; }
            set { RaisePropertyChanged(() => NinthBbPort, ref _NinthBbPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbIP2
        {
            get { return _NinthBbIP2; }
            set { RaisePropertyChanged(() => NinthBbIP2, ref _NinthBbIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbPort2
        {
            get { return _NinthBbPort2; }
            set { RaisePropertyChanged(() => NinthBbPort2, ref _NinthBbPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbDomin
        {
            get { return _NinthBbDomin; }
            set { RaisePropertyChanged(() => NinthBbDomin, ref _NinthBbDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbDomin2
        {
            get { return _NinthBbDomin2; }
            set { RaisePropertyChanged(() => NinthBbDomin2, ref _NinthBbDomin2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string NinthBbAuthCode
        {
            get { return _NinthBbAuthCode; }
            set { RaisePropertyChanged(() => NinthBbAuthCode, ref _NinthBbAuthCode, value); }
        }

        /// <summary>
        /// Unlike JtDominMode and MapUpdSrvDomainMode, this mode gets no default in LoadParams, so
        /// it stays null when the text lacks it.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string Net905ServerIPDominMode
        {
            get { return _net905ServerIPDominMode; }
            set { RaisePropertyChanged(() => Net905ServerIPDominMode, ref _net905ServerIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerIP
        {
            get { return _net905ServerIP; }
            set { RaisePropertyChanged(() => Net905ServerIP, ref _net905ServerIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerPort
        {
            get { return _net905ServerPort; }
            set { RaisePropertyChanged(() => Net905ServerPort, ref _net905ServerPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerIP2
        {
            get { return _net905ServerIP2; }
            set { RaisePropertyChanged(() => Net905ServerIP2, ref _net905ServerIP2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerPort2
        {
            get { return _net905ServerPort2; }
            set { RaisePropertyChanged(() => Net905ServerPort2, ref _net905ServerPort2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerDomin
        {
            get { return _net905ServerDomin; }
            set { RaisePropertyChanged(() => Net905ServerDomin, ref _net905ServerDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string Net905ServerDomin2
        {
            get { return _net905ServerDomin2; }
            set { RaisePropertyChanged(() => Net905ServerDomin2, ref _net905ServerDomin2, value); }
        }

        /// <summary>
        /// Defaulted to "0" by LoadParams when missing or empty. The default is only written back
        /// if the loaded text already had this key.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string MapUpdSrvDomainMode
        {
            get { return _MapUpdSrvDomainMode; }
            set { RaisePropertyChanged(() => MapUpdSrvDomainMode, ref _MapUpdSrvDomainMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string MapUpdateSrvIP
        {
            get { return _mapUpdateSrvIP; }
            set { RaisePropertyChanged(() => MapUpdateSrvIP, ref _mapUpdateSrvIP, value); }
        }

        /// <summary>
        /// Cleaned on load because its name contains "domain".
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string MapUpdateSrvDomain
        {
            get { return _mapUpdateSrvDomain; }
            set { RaisePropertyChanged(() => MapUpdateSrvDomain, ref _mapUpdateSrvDomain, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string MapUpdateSrvHttpPort
        {
            get { return _mapUpdateSrvHttpPort; }
            set { RaisePropertyChanged(() => MapUpdateSrvHttpPort, ref _mapUpdateSrvHttpPort, value); }
        }

        /// <summary>
        /// A second AI box address and port pair. No code in this class links it to AIBoxServerIP
        /// or AIBoxServerPort.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string AIBoxIP
        {
            get { return _AIBoxIP; }
            set { RaisePropertyChanged(() => AIBoxIP, ref _AIBoxIP, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string AIBoxPort
        {
            get { return _AIBoxPort; }
            set { RaisePropertyChanged(() => AIBoxPort, ref _AIBoxPort, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string ServerEnable
        {
            get { return _ServerEnable; }
            set
            {
                // Only stores and notifies; no flag is derived from this value.
                RaisePropertyChanged(() => ServerEnable, ref _ServerEnable, value);
            }
        }

        /// <summary>
        /// Derived from DataCollectionSwitch; untagged, so it is never saved.
        /// </summary>
        public bool IsDataCollectEnable
        {
            get { return _isDataCollectEnable; }
            set { Set(() => IsDataCollectEnable, ref _isDataCollectEnable, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string DataCollectionSwitch
        {
            get { return _DataCollectionSwitch; }
            set
            {
                RaisePropertyChanged(() => DataCollectionSwitch, ref _DataCollectionSwitch, value);
                // Example: "1" enables data collection in the view, and "0" or "" disables it.
                IsDataCollectEnable = DataCollectionSwitch == "1" ? true : false;
            }
        }

        [ParamBlock("CenterNetWork")]
        public string DataCollectionIPDominMode
        {
            get { return _DataCollectionIPDominMode; }
            set { RaisePropertyChanged(() => DataCollectionIPDominMode, ref _DataCollectionIPDominMode, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string DataCollectionIP
        {
            get { return _DataCollectionIP; }
            set { RaisePropertyChanged(() => DataCollectionIP, ref _DataCollectionIP, value); }
        }

        /// <summary>
        /// Name contains "domin", so this value is trimmed and cleaned on load.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string DataCollectionDomin
        {
            get { return _DataCollectionDomin; }
            set { RaisePropertyChanged(() => DataCollectionDomin, ref _DataCollectionDomin, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string DataCollectionPort
        {
            get { return _DataCollectionPort; }
            set { RaisePropertyChanged(() => DataCollectionPort, ref _DataCollectionPort, value); }
        }
        #endregion

        #region MSS设置

        /// <summary>
        /// MSSet properties are grouped by FormatParams under their own "[MSSet]" header, separate
        /// from the CenterNetWork section.
        /// </summary>
        [ParamBlock("MSSet")]
        public string MsProcotolType
        {
            get { return _msProcotolType; }
            set { RaisePropertyChanged(() => MsProcotolType, ref _msProcotolType, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType2
        {
            get { return _msProcotolType2; }
            set { RaisePropertyChanged(() => MsProcotolType2, ref _msProcotolType2, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType3
        {
            get { return _msProcotolType3; }
            set { RaisePropertyChanged(() => MsProcotolType3, ref _msProcotolType3, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType4
        {
            get { return _msProcotolType4; }
            set { RaisePropertyChanged(() => MsProcotolType4, ref _msProcotolType4, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType5
        {
            get { return _msProcotolType5; }
            set { RaisePropertyChanged(() => MsProcotolType5, ref _msProcotolType5, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType6
        {
            get { return _msProcotolType6; }
            set { RaisePropertyChanged(() => MsProcotolType6, ref _msProcotolType6, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType8
        {
            get { return _msProcotolType8; }
            set { RaisePropertyChanged(() => MsProcotolType8, ref _msProcotolType8, value); }
        }

        [ParamBlock("MSSet")]
        public string MsProcotolType9
        {
            get { return _msProcotolType9; }
            set { RaisePropertyChanged(() => MsProcotolType9, ref _msProcotolType9, value); }
        }

        [ParamBlock("MSSet")]
        public string MsAuthentication
        {
            get { return _msAuthentication; }
            set { RaisePropertyChanged(() => MsAuthentication, ref _msAuthentication, value); }
        }

        /// <summary>
        /// Each ProvinceProtocol key is matched by exact name, so ProvinceProtocol and
        /// ProvinceProtocol2 are unrelated keys with no shared logic.
        /// </summary>
        [ParamBlock("MSSet")]
        public string ProvinceProtocol
        {
            get { return _provinceProtocol; }
            set { RaisePropertyChanged(() => ProvinceProtocol, ref _provinceProtocol, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol2
        {
            get { return _provinceProtocol2; }
            set { RaisePropertyChanged(() => ProvinceProtocol2, ref _provinceProtocol2, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol3
        {
            get { return _provinceProtocol3; }
            set { RaisePropertyChanged(() => ProvinceProtocol3, ref _provinceProtocol3, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol4
        {
            get { return _provinceProtocol4; }
            set { RaisePropertyChanged(() => ProvinceProtocol4, ref _provinceProtocol4, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol5
        {
            get { return _provinceProtocol5; }
            set { RaisePropertyChanged(() => ProvinceProtocol5, ref _provinceProtocol5, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol6
        {
            get { return _provinceProtocol6; }
            set { RaisePropertyChanged(() => ProvinceProtocol6, ref _provinceProtocol6, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol7
        {
            get { return _provinceProtocol7; }
            set { RaisePropertyChanged(() => ProvinceProtocol7, ref _provinceProtocol7, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol8
        {
            get { return _provinceProtocol8; }
            set { RaisePropertyChanged(() => ProvinceProtocol8, ref _provinceProtocol8, value); }
        }

        [ParamBlock("MSSet")]
        public string ProvinceProtocol9
        {
            get { return _provinceProtocol9; }
            set { RaisePropertyChanged(() => ProvinceProtocol9, ref _provinceProtocol9, value); }
        }
        #endregion

        #region IVMS参数设置信息

        /// <summary>
        /// The two IVMSParaSet properties are the only ones in that section, so it produces at most
        /// two entries.
        /// </summary>
        [ParamBlock("IVMSParaSet")]
        public string IVMSAttachUpload
        {
            get { return _ivmsAttachUpload; }
            set { RaisePropertyChanged(() => IVMSAttachUpload, ref _ivmsAttachUpload, value); }
        }

        [ParamBlock("IVMSParaSet")]
        public string IVMSAlarmInfoUpload
        {
            get { return _ivmsAlarmInfoUpload; }
            set { RaisePropertyChanged(() => IVMSAlarmInfoUpload, ref _ivmsAlarmInfoUpload, value); }
        }
        #endregion

        #region 白名单

        /// <summary>
        /// White-list entries are tagged CenterNetWork, so they are written inside that section's
        /// line even though they sit in their own region here.
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string WhiteListIp0
        {
            get { return _whiteListIp0; }
            set { RaisePropertyChanged(() => WhiteListIp0, ref _whiteListIp0, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WhiteListIp1
        {
            get { return _whiteListIp1; }
            set { RaisePropertyChanged(() => WhiteListIp1, ref _whiteListIp1, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WhiteListIp2
        {
            get { return _whiteListIp2; }
            set { RaisePropertyChanged(() => WhiteListIp2, ref _whiteListIp2, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WhiteListIp3
        {
            get { return _whiteListIp3; }
            set { RaisePropertyChanged(() => WhiteListIp3, ref _whiteListIp3, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WhiteListIp4
        {
            get { return _whiteListIp4; }
            set { RaisePropertyChanged(() => WhiteListIp4, ref _whiteListIp4, value); }
        }

        [ParamBlock("CenterNetWork")]
        public string WhiteListIp5
        {
            get { return _whiteListIp5; }
            set { RaisePropertyChanged(() => WhiteListIp5, ref _whiteListIp5, value); }
        }
        #endregion

        #region JK12
        /// <summary>
        /// JK12升级服务器Ip
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string JK12UpgradeServerIp
        {
            get { return _JK12UpgradeServerIp; }
            set { RaisePropertyChanged(() => JK12UpgradeServerIp, ref _JK12UpgradeServerIp, value); }
        }

        /// <summary>
        /// JK12升级服务器Port
        /// </summary>
        [ParamBlock("CenterNetWork")]
        public string JK12UpgradeServerPort
        {
            get { return _JK12UpgradeServerPort; }
            set { RaisePropertyChanged(() => JK12UpgradeServerPort, ref _JK12UpgradeServerPort, value); }
        }
        #endregion

        #region OtherParam

        /// <summary>
        /// Tagged MSSet, so it is written in the MSSet section next to the protocol values.
        /// </summary>
        [ParamBlock("MSSet")]
        public string IsOpenTaxiApp
        {
            get { return _isOpenTaxiApp; }
            set { RaisePropertyChanged(() => IsOpenTaxiApp, ref _isOpenTaxiApp, value); }
        }
        #endregion


        /// <summary>
        /// 删除读取到的配置中可能存在的不可见字符
        /// </summary>
        /// <returns></returns>
        private string DeleteControlChar(string sourceString)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < sourceString.Length; i++)
            {
                var charAnsi = sourceString[i];
                // 控制符
                if (SpecialControlChar(charAnsi))
                {
                    // CR and LF pass this first test although they are below 0x20, so line breaks
                    // inside a value survive. LoadParams trims before calling, so only inner
                    // breaks can remain.
                    sb.Append(sourceString[i].ToString());
                }
                else if (charAnsi > 0x1f && charAnsi != 0x7F)
                {
                    // Printable and non-ASCII characters reach this branch. DEL is excluded
                    // explicitly because it lies above 0x1F.
                    sb.Append(sourceString[i].ToString());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 判断是否是系统保留字符
        /// </summary>
        /// <param name="charCode"></param>
        /// <returns></returns>
        private static bool SpecialControlChar(int charCode)
        {
            // Only carriage return and line feed count as kept control characters. Tab, NUL and
            // the rest of 0x00 to 0x1F fail both tests in the caller and are dropped.
            return charCode == 0x0d
                    || charCode == 0x0a;
        }

        /// <summary>
        /// 加载配置文件中的内容
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            // Only the first load with non-empty text takes effect, because _hasLoaded is set at
            // the end of that call.
            if (_hasLoaded)
            {
                return;
            }
            // Null or empty text returns before _hasLoaded is set and before _prevCfgStr is
            // stored, so a later call with real text still loads.
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            // Saved before parsing so FormatParams can re-parse the same text as its baseline.
            _prevCfgStr = cfgStr;
            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            // After GetSrcParamDict fills srcParams from the text, lookups below use the
            // dictionary's default comparer. A key must therefore match a property name exactly,
            // including letter case.
            GetSrcParamDict(cfgStr, srcParams);
            // 首先获取类的所有属性
            var allProperties = this.GetType().GetProperties();
            // GetProperties returns public properties in no guaranteed order. That is why the
            // security-platform address properties are deferred instead of being set in this pass.
            var pptList = allProperties.ToList();
            // 为了安全平台的ip服务类型做的特殊处理
            List<PropertyInfo> specialProperties = new List<PropertyInfo>();
            // secIpProperties collects SecCenterIP and SecCenterIP2, and specialProperties
            // collects SecDomain and SecDomain2. Which list gets applied depends on
            // SecJtDominMode, which must be loaded first.
            List<PropertyInfo> secIpProperties = new List<PropertyInfo>();
            // A plain substring search over the whole text. It runs before any setter, so the
            // CenterProtocol setter already sees HasCenterBak during the pass below.
            if (cfgStr.Contains("CenterIPBak"))
            {
                HasCenterBak = true;
            }
            // 为对象中的属性从配置文件中赋值
            pptList.ForEach(p =>
            {
                // Skipped in this pass so that, whatever order reflection gives, these setters
                // never run before SecJtDominMode holds its loaded value.
                if (p.Name == "SecCenterIP" || p.Name == "SecCenterIP2")
                {
                    secIpProperties.Add(p);
                    // SecDomain及SecDomain2为同步显示的属性，继续循环。
                    return;
                }
                // SecDomain and SecDomain2 have no key of their own in the text; they are filled
                // from the IP keys after the pass.
                if (p.Name == "SecDomain" || p.Name == "SecDomain2")
                {
                    specialProperties.Add(p);
                    return;
                }
                // Every public property is a candidate, tagged or not. A property whose name is
                // absent from the text keeps its current value, which is null for a string never
                // set.
                if (srcParams.ContainsKey(p.Name))
                {
                    // Names containing domain or domin in any case take the cleaning path. This
                    // also covers mode flags such as JtDominMode, SecJtDominMode and
                    // MapUpdSrvDomainMode, so " 1 " loads as "1".
                    if (p.Name.ToLower().Contains("domain") || p.Name.ToLower().Contains("domin"))
                    {
                        // 删除不可见字符
                        string domainName = DeleteControlChar(srcParams[p.Name].Trim());
                        // Trim removes surrounding whitespace, including CR or LF at the ends, and
                        // DeleteControlChar then drops inner control characters other than CR and
                        // LF.
                        p.SetValue(this, domainName);
                        return;
                    }

                    // Other values are assigned exactly as parsed, with no trimming, so setters
                    // that compare against "1" see the raw text.
                    p.SetValue(this, srcParams[p.Name]);
                }
            });

            // By this point SecJtDominMode has its loaded value, so exactly one of the two
            // deferred lists is applied.
            if (SecJtDominMode == "1")
            {
                specialProperties.ForEach(p =>
            {
                // In domain mode the domain properties take the values stored under the
                // SecCenterIP and SecCenterIP2 keys. The two IP properties themselves are not
                // assigned at all.
                string specialPropertyName = p.Name;
                if (p.Name == "SecDomain")
                {
                    specialPropertyName = "SecCenterIP";
                }
                else if (p.Name == "SecDomain2")
                {
                    specialPropertyName = "SecCenterIP2";
                }
                // A missing IP key leaves the matching domain property as it was.
                if (srcParams.ContainsKey(specialPropertyName))
                {
                    p.SetValue(this, srcParams[specialPropertyName]);
                }
            });
            }
            else
            {
                // Outside domain mode the IP properties are set from their own keys. Their setters
                // do not mirror into SecDomain here because the mode is not "1".
                secIpProperties.ForEach(p =>
                {
                    if (srcParams.ContainsKey(p.Name))
                    {
                        p.SetValue(this, srcParams[p.Name]);
                    }
                });
            }


            //默认为0即采用IP模式
            if (string.IsNullOrEmpty(JtDominMode))
            {
                // Worked example: text without a JtDominMode key leaves it null, which becomes
                // "0". FormatParams writes this default back only if the key existed in the loaded
                // text, since it never emits keys the text lacked.
                JtDominMode = "0";
            }
            //默认采用ip模式
            if (string.IsNullOrEmpty(MapUpdSrvDomainMode))
            {
                // Same defaulting for the map update server mode.
                MapUpdSrvDomainMode = "0";
            }
            // Marked loaded before the Wi-Fi check; the remaining steps only adjust view flags.
            _hasLoaded = true;

            // Literal substring match: only the exact spacing "WifiSwitch = 1" counts, so
            // "WifiSwitch=1" leaves HasWifiIp false.
            HasWifiIp = cfgStr.Contains("WifiSwitch = 1") ? true : false;
            if (!HasWifiIp)
            {
                // Runs after every setter, so it overrides whatever CenterProtocol set during the
                // pass. A later CenterProtocol change can turn these flags on again.
                ShowWifiIp = false;
                ShowWifiDomainName = false;
            }
        }

        /// <summary>
        /// Builds the text to save: saveAllParams true writes every known key, while false writes
        /// only changed ones. The output is one header line per section followed by one line of
        /// comma-separated "key = value" pairs.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            // 遍历当前视图类的属性，按照存放的参数块的不同拼接配置文件
            Dictionary<string, List<PropertyInfo>> cache = new Dictionary<string, List<PropertyInfo>>();
            // Groups tagged properties into cache by section name. Untagged properties and those
            // with an empty section are left out, so derived flags, Show flags and SecDomain never
            // appear as keys.
            this.GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock))
                {
                    return;
                }
                // The first property seen for a section creates its list and later ones are
                // appended, so entries within a section keep reflection order.
                if (cache.ContainsKey(attr.ParamBlock))
                {
                    cache[attr.ParamBlock].Add(p);
                }
                else
                {
                    List<PropertyInfo> infos = new List<PropertyInfo>() { p };
                    cache.Add(attr.ParamBlock, infos);
                }
            });
            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            // The stored load text is re-parsed on every call. It supplies both the set of keys
            // allowed in the output and the baseline values for change detection.
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                // Each section in cache gets a header, even one that ends up with no entries.
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var key = p.Name;
                    // Only keys present in the loaded text are written, even with saveAllParams. A
                    // property whose key the text never had stays out of the output.
                    if (srcParams.ContainsKey(key))
                    {
                        // The value is fetched through GetObjectPropertyValue by property name, so
                        // it reflects the current edits.
                        var currentValue = this.GetObjectPropertyValue(this, p.Name);
                        // In domain mode the SecCenterIP keys carry the domain values. This is the
                        // inverse of LoadParams, which read those keys into SecDomain and
                        // SecDomain2.
                        if (SecJtDominMode == "1")
                        {
                            if (p.Name == "SecCenterIP")
                            {
                                currentValue = this.GetObjectPropertyValue(this, "SecDomain");
                            }
                            else if (p.Name == "SecCenterIP2")
                            {
                                currentValue = this.GetObjectPropertyValue(this, "SecDomain2");
                            }
                        }
                        if (saveAllParams)
                        {
                            sb.Append(key + " = " + currentValue + ",");
                        }
                        else
                        {
                            if (!srcParams[key].Equals(currentValue))
                            {
                                sb.Append(key + " = " + currentValue + ",");
                            }
                        }
                    }
                });
                sb.Remove(sb.Length - 1, 1);
                // Ends the section's entry line.
                sb.Append("\r\n");
            });
            var str = sb.ToString();
            // RemoveEmptyTags receives the section map together with the assembled text, before
            // the final comma cleanup.
            str = RemoveEmptyTags(cache, str);
            // Drops any comma still standing directly before a CR LF line break.
            str = str.Replace(",\r\n", "\r\n");
            return str;
        }
    }
}
