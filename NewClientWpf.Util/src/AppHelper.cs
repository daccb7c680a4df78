/*
 * Caches client settings from IAppSettingService in one shared instance, read when that instance
 * is created, plus the server app info passed to SetAppInfo. Settings are fetched by section and
 * key with a string default, then parsed. Most getters return the cached value, setters change
 * only the cache, and the three heat map getters read their setting again on every call. Integer
 * settings go through int.TryParse, which writes 0 on failure, so a value that doesn't parse
 * becomes 0 rather than the field default.
 */
using CommonServiceLocator;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    public class AppHelper
    {
        /// <summary>
        /// Server app info; the version checks below read its nAppVersion.
        /// </summary>
        private GPSAppInfo_S _appInfo;
        /// <summary>
        /// Created on first use of the type. The constructor loads every cached setting through
        /// ServiceLocator.Current, so the locator must already be set up by then.
        /// </summary>
        public static readonly AppHelper Instance = new AppHelper();
        public static bool LoadJt = false;
        /// <summary>
        /// LoadAppSetting overwrites these initial values for every setting it reads. They last
        /// only for fields it leaves alone, such as _geoHeatMapRadius and _maxIntensity until their
        /// getters run.
        /// </summary>
        private int _speedUnit = 0;
        private int _temperatureUnit = 0;
        private bool _gpsFix = false;
        private bool _showCity = false;
        private bool _loadOnlineVehicles = true;
        private bool _multiScreen = true;
        private string _lang = "zh-CN";
        private string _baiduApiKey = "YOUR_BAIDU_API_KEY";
        private string _googleApiKey = "YOUR_GOOGLE_API_KEY";
        private string _amapApiKey = "YOUR_AMAP_API_KEY";
        private int _baiduApiVer = 2;
        private int _mapType = 3;
        private int _flowRateMode = 1 ;
        private int _addrRequestInterval = 25;
        private int _addrRequestTimeout = 100;
        private int _loadMapTimeoutInterval = 15000;
        private int _httpsPort = 443;
        private int _geoHeatMapRadius = 20;
        private int _maxIntensity = 10;
        private int _parkingTime = 180000;
        public int MapMainWindowHandle = 0;
        public int TrackMainWindowHandle = 0;
        private int _useSslForWebsocket = 0;
        private bool _useMapAnalyseAddrServer = false;
        private bool _isShowAccStatus = false;
        private bool _isShowObnetraFence = false;
        private int _mapLoadPos = 0;
        private bool _canEditDevId = false;
        private bool _useMapHttps = false;
        private bool _isShowOwlCustom = false;
        private bool _useCustomAddrApiKey = false;
        private string _customAddrApiKey = string.Empty;

        private AppHelper()
        {
            LoadAppSetting();
        }

        /// <summary>
        /// 加载客户端配置
        /// </summary>
        private void LoadAppSetting()
        {
            var appSettings = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Example: a MAPTYPE value of "abc" fails to parse, so _mapType becomes 0, not 3.
            int.TryParse(appSettings.GetAppSetting("MAP", "SPEEDUNIT", 0.ToString()), out _speedUnit);
            int.TryParse(appSettings.GetAppSetting("MAP", "MAPTYPE", 3.ToString()), out _mapType);
            int.TryParse(appSettings.GetAppSetting("OTHER", "TEMPERATURE_UNIT", 0.ToString()), out _temperatureUnit);
            // String flags compare the raw text with "1", so "true" or " 1" count as off.
            _gpsFix = appSettings.GetAppSetting("MAP", "GPSFIX", "1") == "1";
            _showCity = appSettings.GetAppSetting("CONFIG", "SHOW_CITY", "0") == "1";
            _loadOnlineVehicles = appSettings.GetAppSetting("SELECT", "ALL_ONLINE", "1") == "1";
            // Multi-screen mode needs both the setting at "1" and at least two connected screens,
            // checked once at load.
            _multiScreen = appSettings.GetAppSetting("CONFIG", "MULI_SCREEN", "0") == "1" && System.Windows.Forms.Screen.AllScreens.Length >= 2;
            var langConfig = appSettings.GetAppSetting("CONFIG", "LANG", "zh");
            // Only "zh" selects Chinese; any other value, such as "en" or "ja", gives "en-US".
            _lang = (langConfig == "zh") ? "zh-CN" : "en-US";
            int.TryParse(appSettings.GetAppSetting("MAP", "BAIDU_API_VERSION", 2.ToString()), out _baiduApiVer);
            _baiduApiKey = appSettings.GetAppSetting("MAP", "BAIDUAPIKEY", "YOUR_BAIDU_API_KEY");
            _googleApiKey = appSettings.GetAppSetting("MAP", "GOOGLEAPIKEY", "");
            _amapApiKey = appSettings.GetAppSetting("MAP", "AMAPAPIKEY", "YOUR_AMAP_API_KEY");
            int.TryParse(appSettings.GetAppSetting("VIDEO", "FlowRateMode", "1"), out _flowRateMode);
            int.TryParse(appSettings.GetAppSetting("MAP", "ADDR_REQUEST_INTERVAL", "25"), out _addrRequestInterval);
            int.TryParse(appSettings.GetAppSetting("MAP", "ADDR_REQUEST_TIMEOUT", "100"), out _addrRequestTimeout);
            int.TryParse(appSettings.GetAppSetting("CONFIG", "USE_SSL_FOR_WEBSOCKET", 0.ToString()), out _useSslForWebsocket);
            int isUseServer;
            // These flags parse through a local first, so a value that doesn't parse keeps the
            // field's current value instead of becoming false. For example, "1" sets true and "2"
            // sets false.
            if (int.TryParse(appSettings.GetAppSetting("MAP", "USE_MAP_ANALYSE_ADDR_SERVER", "1"), out isUseServer))
            {
                _useMapAnalyseAddrServer = isUseServer == 1;
            }
            _isShowAccStatus = appSettings.GetAppSetting("CUSTOM", "IS_SHOW_ACC_STATUS", "1") == "1"; 
            if (!int.TryParse(appSettings.GetAppSetting("MAP", "LOADPOS", 0.ToString()), out _mapLoadPos))
            {
                _mapLoadPos = 0;
            }
            int isEditDevId;
            if (int.TryParse(appSettings.GetAppSetting("CUSTOM", "CAN_EDIT_DEVICE_ID", "0"), out isEditDevId))
            {
                _canEditDevId = isEditDevId == 1;
            }
            int.TryParse(appSettings.GetAppSetting("MAP", "LOAD_MAP_TIMEOUT_INTERVAL", 15000.ToString()), out _loadMapTimeoutInterval);
            int isUseHttps;
            if (int.TryParse(appSettings.GetAppSetting("MAP", "USE_HTTPS", "0"), out isUseHttps))
            {
                _useMapHttps = isUseHttps == 1;
            }
            int.TryParse(appSettings.GetAppSetting("MAP", "HTTPS_PORT", 443.ToString()), out _httpsPort);

            // PARKING_TIME is read in milliseconds; GetParkingTime converts it to seconds.
            int.TryParse(appSettings.GetAppSetting("CONFIG", "PARKING_TIME", 180000.ToString()), out _parkingTime);

            var isShowOwl = appSettings.GetAppSetting("CUSTOM", "IS_SHOW_OWL_CUSTOM", "0");
            _isShowOwlCustom = isShowOwl == "1";

           _isShowObnetraFence = appSettings.GetAppSetting("CUSTOM", "IS_SHOW_OBNETRA_FENCE", "0") == "1";
            // The custom address key and its on/off switch are separate settings;
            // UseCustomAddrApiKey reports only the switch, with "1" meaning on.
            _customAddrApiKey = appSettings.GetAppSetting("MAP", "CUSTOM_ADDR_API_KEY", string.Empty);
            var isUseCustomAddrApiKey = appSettings.GetAppSetting("MAP", "USE_CUSTOM_ADDR_API_KEY", "0");
            _useCustomAddrApiKey = isUseCustomAddrApiKey == "1";
        }

        /// <summary>
        /// Stores the server app info that GetSvrVersion and the version checks read.
        /// </summary>
        public void SetAppInfo(GPSAppInfo_S appInfo)
        {
            _appInfo = appInfo;
        }

        public GPSAppInfo_S GetAppInfo()
        {
            return _appInfo;
        }

        public int GetSvrVersion()
        {
            return _appInfo.nAppVersion;
        }

        public bool IsShowOwl()
        {
            return _isShowOwlCustom;
        }

        public bool IsShowAccStatus()
        {
            return _isShowAccStatus;
        }

        public bool IsSHowObnetraFence()
        {
            return _isShowObnetraFence;
        }

        /// <summary>
        /// Only version 2 counts as V7, and IsSvrVerV6 is its exact opposite, so every other value
        /// counts as V6.
        /// </summary>
        public bool IsSvrVerV7()
        {
            return _appInfo.nAppVersion == 2;
        }

        public bool IsSvrVerV6()
        {
            return _appInfo.nAppVersion != 2;
        }

        public int GetSpeedUnit()
        {
            return _speedUnit;
        }

        /// <summary>
        /// Setters change only this cached copy; nothing here writes back to the settings service.
        /// </summary>
        public void SetSpeedUnit(int spdUnit)
        {
            _speedUnit = spdUnit;
        }
        public int GetTemperatureUnit()
        {
            return _temperatureUnit;
        }

        public void SetTemperature(int tempUnit)
        {
            _temperatureUnit = tempUnit;
        }

        public int GetLoadMapPos()
        {
            return _mapLoadPos;
        }

        public int GetMapType()
        {
            return _mapType;
        }

        public void SetMapType(int mapType)
        {
            _mapType = mapType;
        }

        public bool GetGpsFix()
        {
            return _gpsFix;
        }

        public void SetGpsFix(bool gpsFix)
        {
            _gpsFix = gpsFix;
        }

        public bool GetShowCity()
        {
            return _showCity;
        }

        public void SetShowCity(bool showCity)
        {
            _showCity = showCity;
        }

        public bool GetLoadOnlineVehicles()
        {
            return _loadOnlineVehicles;
        }

        public void SetLoadOnlineVehicles(bool enable)
        {
            _loadOnlineVehicles = enable;
        }

        public bool GetMultiScreen()
        {
            return _multiScreen;
        }

        public string GetLang()
        {
            return _lang;
        }

        public string GetBaiduApiKey()
        {
            return _baiduApiKey;
        }

        public string GetAMapApiKey()
        {
            return _amapApiKey;
        }

        public string GetGoogleApiKey()
        {
            return _googleApiKey;
        }

        public int GetFlowRateMode()
        {
            return _flowRateMode;
        }

        public int GetAddrRequestInterval()
        {
            // Zero or negative, including a value that failed to parse, falls back to 25.
            if (_addrRequestInterval > 0) return _addrRequestInterval;
            return 25;
        }

        public int GetAddrRequestTimeout()
        {
            // Values of 30 or less fall back to 100: 30 gives 100, 31 gives 31.
            if (_addrRequestTimeout > 30) return _addrRequestTimeout;
            return 100;
        }

        public int GetSslConfig()
        {
            return _useSslForWebsocket;
        }

        public bool GetUseMapAnalyseAddrSvr()
        {
            return _useMapAnalyseAddrServer;
        }

        public int GetBaiduApiVersion()
        {
            return _baiduApiVer;
        }

        public bool GetCanEditDevId()
        {
            return _canEditDevId;
        }

        public int GetMapLoadTimeoutInterval()
        {
            return _loadMapTimeoutInterval;
        }

        public bool GetUseHttps()
        {
            return _useMapHttps;
        }

        public int GetHttpsPort()
        {
            return _httpsPort;
        }

        public int GetGeoHeatMapRadius()
        {
            // Re-reads the setting on each call and stores it in the field. The default here is
            // "24" while the field starts at 20, and a value that doesn't parse returns 0.
            var appSettings = ServiceLocator.Current.GetInstance<IAppSettingService>();
            int.TryParse(appSettings.GetAppSetting("MAP", "GEO_HEAT_MAP_RADIUS", "24"), out _geoHeatMapRadius);
            return _geoHeatMapRadius;
        }

        public int GetGeoHeatMapMaxIntensity()
        {
            var appSettings = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Re-read on each call like the radius; a value that doesn't parse returns 0.
            int.TryParse(appSettings.GetAppSetting("MAP", "GEO_HEAT_MAP_MAX_INTENSITY", "10"), out _maxIntensity);
            return _maxIntensity;
        }

        public int GetGeoHeatMapRefreshTime()
        {
            var appSettings = ServiceLocator.Current.GetInstance<IAppSettingService>();
            int refreshTIme;
            // Not cached: the default is 5, and a value that doesn't parse gives 0.
            int.TryParse(appSettings.GetAppSetting("MAP", "GEO_HEAT_MAP_REFRESH_TIME", "5"), out refreshTIme);
            return refreshTIme;
        }

        /// <summary>
        /// Stored in milliseconds and returned in whole seconds by integer division: 180000 gives
        /// 180 and 1500 gives 1.
        /// </summary>
        public int GetParkingTime()
        {
            return _parkingTime / 1000;
        }

        /// <summary>
        /// Takes milliseconds, the same unit GetParkingTime divides by 1000.
        /// </summary>
        public void SetParkingTime(int parkingTime)
        {
            _parkingTime = parkingTime;
        }
        public bool UseCustomAddrApiKey()
        {
            return _useCustomAddrApiKey;
        }

        public string GetCustomAddrApiKey()
        {
            return _customAddrApiKey;
        }
    }
}
