/*
 * Keeps process-wide client state behind one shared instance: the logged-in user, the server
 * version, logo and theme settings, the ids of map client processes, and the map view
 * configuration. Map settings move between a single cached UserMapConfigModel and the MAP section
 * of an IAppSettingService, so SetAppService has to run before GetUserMapConfig or
 * SaveUserMapConfig. Server and user lists are read from .dat files under ApplicationData\cmsv6,
 * with copies in the application base directory as a fallback. A fallback load writes its result
 * into ApplicationData at once, so later loads read only that copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

using Newtonsoft.Json;

using NewClientWpf.Data;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    public class UserHelper
    {
        /// <summary>
        /// The one config object that GetUserMapConfig hands out. Every caller shares it, so an
        /// edit made by one caller is seen by all of them, and this object is what
        /// SaveUserMapConfig persists.
        /// </summary>
        private readonly UserMapConfigModel _currentUserMapConfig = new UserMapConfigModel();

        private IAppSettingService _appSettingService;

        /// <summary>
        /// Ids of map client processes started elsewhere. EnsureMapClientClosed walks this list but
        /// never removes entries from it.
        /// </summary>
        private List<int> _addinMapClientProcessIds = new List<int>();

        /// <summary>
        /// The only instance. The constructor is private, so all state in this class is shared
        /// across the application.
        /// </summary>
        public static readonly UserHelper Instance = new UserHelper();

        public bool SupportSixteenChn { get; set; }
        
        public int AppVersion { get; set; }
        
        public string ClientLogoUrl { get; set; }

        public string ClientLogoTitleUrl { get; set; }

        public int ClientLogoLayout { get; set; }

        public ResourceDictionary CurrentThemeResource { get; set; }
        private int _svrVersion = 0;

        public UserInfo_S CurrentUser;
        public string CurrentUsrPwd;
        public int UserId = 0;

        private UserHelper() 
        {
            // Starts at -1 rather than the int default of 0 until a caller assigns a layout.
            ClientLogoLayout = -1;
        }

        public void SetSvrVersion(int svrVersion)
        {
            _svrVersion = svrVersion;
        }

        public int GetSvrVersion()
        {
            return _svrVersion;
        }

        public void AddMapClientProcessId(int processId)
        {
            _addinMapClientProcessIds.Add(processId);
        }

        public void EnsureMapClientClosed()
        {
            // Each id is looked up again. GetProcessById throws once the process is gone, and Kill
            // can throw if the process exits in between. Failures are swallowed per id, and the
            // loop goes on with the remaining ids.
            _addinMapClientProcessIds.ForEach(processId =>
            {
                try
                {
                    var process = System.Diagnostics.Process.GetProcessById(processId);
                    if (!process.HasExited) process.Kill();
                }
                catch
                {
                }
            });
        }

        public void SetAppService(IAppSettingService appSettingService)
        {
            _appSettingService = appSettingService;
        }

        public UserMapConfigModel GetUserMapConfig()
        {
            int iMapType = 0;
            // TryParse writes 0 to its out argument on failure, so a stored value that is not a
            // whole number yields 0, not the initialised default. For ZOOM, a stored "abc" gives
            // Zoom 0, not 13. For a missing key, the default that takes effect is the string
            // passed to GetAppSetting.
            Int32.TryParse(_appSettingService.GetAppSetting("MAP", "MAPTYPE", (0).ToString()), out iMapType);
            _currentUserMapConfig.MapType = iMapType;

            int iZoom = 13;
            Int32.TryParse(_appSettingService.GetAppSetting("MAP", "ZOOM", "13"), out iZoom);
            _currentUserMapConfig.Zoom = iZoom;

            int iLongitude = 0;
            // Coordinates are parsed as whole numbers, so a stored "113.25" fails parsing and
            // becomes 0.
            Int32.TryParse(_appSettingService.GetAppSetting("MAP", "LONGITUDE", "0"), out iLongitude);
            _currentUserMapConfig.Longitude = iLongitude;

            int iLatitude = 0;
            Int32.TryParse(_appSettingService.GetAppSetting("MAP", "LATITUDE", "0"), out iLatitude);
            _currentUserMapConfig.Latitude = iLatitude;

            // Returns the shared instance after overwriting its fields from settings, so any
            // unsaved changes a caller made to it are lost.
            return _currentUserMapConfig;
        }

        public void SaveUserMapConfig()
        {
            // If SetAppService has not run, the null service throws inside this try and the
            // failure is only logged. In GetUserMapConfig the same failure propagates to the
            // caller.
            try
            {
                _appSettingService.SetAppSetting("MAP", "MAPTYPE", _currentUserMapConfig.MapType.ToString());
                _appSettingService.SetAppSetting("MAP", "LONGITUDE", _currentUserMapConfig.Longitude.ToString());
                _appSettingService.SetAppSetting("MAP", "LATITUDE", _currentUserMapConfig.Latitude.ToString());
                _appSettingService.SetAppSetting("MAP", "ZOOM", _currentUserMapConfig.Zoom.ToString());
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("SaveUserMapConfig failed,error message: " + e.Message);
            }
        }

        public void SetUserMapConfig(UserMapConfigModel data)
        {
            // The field is readonly, so the new values are applied to the shared instance through
            // MemberClone rather than by swapping the reference.
            _currentUserMapConfig.MemberClone(data);
        }

        public void SetCurrentUser(string serverIp, int serverPort, int loginPort, int webPort, string userName, string userPwd)
        {
            // serverPort is stored as the map port.
            CurrentUser.ServerIp = serverIp;
            CurrentUser.MapPort = serverPort;
            CurrentUser.UserName = userName;
            CurrentUser.IsAddrSvrExist = true;
            CurrentUsrPwd = userPwd;
        }

        public void LoadServerInfo(ObservableCollection<ServerInfo> lsServer)
        {
            var appDataFilePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6"), "ServerInfo.dat");
            var rootFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerInfo.dat");
            // Example: on a first run where only the installed ServerInfo.dat exists, the else
            // branch loads it, and SaveServerInfo writes the whole collection into
            // ApplicationData, including anything the collection held before the call. If neither
            // file exists, an empty list is saved. That still creates the ApplicationData file, so
            // later runs no longer read the installed copy.
            if (File.Exists(appDataFilePath))
            {
                var servers = DeserializeServerInfoData(appDataFilePath);
                lsServer.AddRange(servers);
            }
            else
            {
                var servers = DeserializeServerInfoData(rootFilePath);

                lsServer.AddRange(servers);

                SaveServerInfo(lsServer.ToList());
            }
        }

        private List<ServerInfo> DeserializeServerInfoData(string filePath)
        {
            var retServers = new List<ServerInfo>();
            // A missing file yields an empty list. A deserialization error is logged, and whatever
            // was collected so far is returned, so callers never see an exception from this
            // method.
            if (!File.Exists(filePath)) return retServers;
            try
            {
                var servers = SerializeHelper.Deserialize<ServerInfo>(filePath);
                if (servers != null)
                {
                    foreach (var server in servers)
                    {
                        retServers.Add(server);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("deserialize server info data failed,error msg:\r\n" + ex.Message + ",stack trace:\r\n" + ex.StackTrace);
            }
            return retServers;
        }

        public void SaveServerInfo(List<ServerInfo> lsServer)
        {
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6");
            if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
            // Overwrites any existing file with exactly the given list.
            SerializeHelper.Serialize<ServerInfo>(Path.Combine(directoryPath, "ServerInfo.dat"), lsServer.ToList());
        }

        public void LoadUsers(ObservableCollection<UserModel> users)
        {
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6");
            // The data file name is the hash code of this fixed string plus ".dat". SaveUsers
            // builds the same name, so the two must stay in step or saved users will not be found
            // again.
            var userId = "sellator";
            var rootUserDataPath = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                string.Format("{0}.dat", userId.GetHashCode()));
            var userDataPath = Path.Combine(
                directoryPath,
                string.Format("{0}.dat", userId.GetHashCode()));
            if (File.Exists(userDataPath))
            {
                var deserializedUsers = DeserializeUserData(userDataPath);
                users.AddRange(deserializedUsers);
            }
            else
            {
                // Same fallback as LoadServerInfo: the installed copy is loaded, and SaveUsers
                // then writes the collection's contents to ApplicationData, even when that
                // collection is empty.
                var deserializedUsers = DeserializeUserData(rootUserDataPath);

                users.AddRange(deserializedUsers);

                SaveUsers(users.ToList());
            }
        }

        private List<UserModel> DeserializeUserData(string filePath)
        {
            var retUsers = new List<UserModel>();
            // A missing file yields an empty list, and a failure while reading or mapping is
            // logged rather than thrown.
            if (!File.Exists(filePath)) return retUsers;
            try
            {
                var deserializedUsers = SerializeHelper.Deserialize<User>(filePath);
                if (deserializedUsers != null)
                {
                    // Maps each stored User to a UserModel, with LoginPort becoming LogInPort, and
                    // orders the result by UserName using the default string comparer.
                    retUsers.AddRange(deserializedUsers
                                    .Select(user => new UserModel
                                    {
                                        AutoLogin = user.AutoLogin,
                                        LogInPort = user.LoginPort,
                                        RememberPwd = user.RememberPwd,
                                        ServerIp = user.ServerIp,
                                        UserName = user.UserName,
                                        UserPwd = user.UserPwd,
                                        WebPort = user.WebPort,
                                    })
                                    .ToList()
                                    .OrderBy(u => u.UserName));
                }                
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("deserialize user data failed,error msg:\r\n" + ex.Message + ",stack trace:\r\n" + ex.StackTrace);
            }
            return retUsers;
        }

        public void SaveUsers(List<UserModel> users)
        {
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6");
            if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
            var userId = "sellator";
            var userDataPath = Path.Combine(
                directoryPath,
                string.Format("{0}.dat", userId.GetHashCode()));
            // Reverse of the mapping in DeserializeUserData. Only the properties listed here are
            // written, so any other UserModel state is not persisted.
            var userModels = users.Select(user => new User
            {
                AutoLogin = user.AutoLogin,
                LoginPort = user.LogInPort,
                RememberPwd = user.RememberPwd,
                ServerIp = user.ServerIp,
                UserName = user.UserName,
                UserPwd = user.UserPwd,
                WebPort = user.WebPort,
            });
            SerializeHelper.Serialize<User>(userDataPath, userModels.ToList());
        }
    }
}
