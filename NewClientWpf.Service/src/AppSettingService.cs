/*
 * Reads and writes application settings in two separate stores. One store is the executable's
 * .config appSettings section, accessed through ConfigurationManager. The other is an app.ini file
 * in the application base directory, accessed through IniFileHelper by section and key.
 */
using log4net;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Util;
using System;
using System.Configuration;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace NewClientWpf.Service
{
    public class AppSettingService : IAppSettingService
    {
        public string GetAppSettingByKey(string keyName)
        {
            return ConfigurationManager.AppSettings.Get(keyName);
        }

        public string GetAppSetting(string section, string key, string defaultValue)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            var val = IniFileHelper.ReadIniData(section, key, defaultValue, path);
            // An empty or null INI value counts as absent, so the caller's default is returned
            // instead.
            if (!string.IsNullOrEmpty(val))
            {
                return val;
            }
            return defaultValue;
        }

        public bool SetAppSetting(string section, string key, string value)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            return IniFileHelper.WriteIniData(section, key, value, path);
        }

        public void SetAppSettingValue(string key, string val)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The key must already exist in appSettings. The indexer returns no entry for an
            // unknown key, so this line throws rather than adding it.
            configuration.AppSettings.Settings[key].Value = val;
            configuration.Save();
            // Dropping the cached section lets the next GetAppSettingByKey call read the value
            // just saved.
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
