/*
 * Wraps the native client library (NetApi) and the map component (MapApi) behind INetworkService,
 * forwarding each call and returning the native integer result except where noted. Most groups
 * follow one pattern. An Open call writes an int handle through a ref argument, and the matching
 * Reg, Set, Start, Stop and Close calls take that handle by value. DownloadUserInfo runs that
 * order itself: open, register a callback, configure, then start. The class has no fields, so
 * callers own every handle and must keep callback delegates alive while native code may invoke
 * them.
 */
using System;
using System.Net.Http;
using System.Windows;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using NewClientWpf.Infrastructure;
using NewClientWpf.DTO;
using Newtonsoft.Json.Linq;
using System.Web;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System.Windows.Markup;
using System.Security.Cryptography;

namespace NewClientWpf.Service
{
    public class NetworkService : INetworkService
    {
       /// <summary>
       /// Each call goes to native code; nothing is cached.
       /// </summary>
       public int GetSvrVersion()
        {
            return NetApi.NETCLIENT_GetSvrVersion();
        }

        /// <summary>
        /// The caller owns the buffer behind szSession and passes its size in nSessLen, so the
        /// length must not exceed what was actually allocated.
        /// </summary>
        public int GetSession(IntPtr szSession, int nSessLen)
        {
           return NetApi.NETCLIENT_GetSession(szSession, nSessLen);
        }

        /// <summary>
        /// Brings the client up in two steps and reports the first failure: library initialization,
        /// then the message-center start.
        /// </summary>
        public int NetInit()
        {
            var nRes = NetApi.NETCLIENT_Initialize(0);
            // MCStartWork runs only after a zero result. If initialization returns 0, the caller
            // gets MCStartWork's code. Any nonzero initialization code is returned unchanged, and
            // the message center is never started.
            if (nRes == 0)
            {
                return NetApi.NETCLIENT_MCStartWork();
            }
            else
            {
                return nRes;
            }
        }

        /// <summary>
        /// Configures the map component in a fixed sequence and returns 0 whatever the individual
        /// MapApi calls report.
        /// </summary>
        public int MapInitialize(string mapServerIp,int mapPort,string serverIp,int loginPort,string lang="chinese")
        {
            // Initialization runs before the skin, language, browser-type, endpoint and
            // load-position settings, which are applied in this order.
            MapApi.MAP_Initialize();
            MapApi.MAP_LoadSkin("WinXP.Royale.cjstyles");
            MapApi.MAP_InitLangague(lang);
            MapApi.MAP_SetBrowserType(0);
            // The map endpoint comes from mapServerIp and mapPort, not from the login server
            // arguments.
            MapApi.MAP_SetMapIPPort(mapServerIp,mapPort);
            MapApi.MAP_SetMapLoadPos(1); 
            return 0;
        }

        public int MediaInitialize(int nType = 0)
        {
            return 0;
        }

        /// <summary>
        /// Logs in to the directory server and, when a callback is given, registers it with this
        /// service's handle as the user pointer. The method returns the login code, not the
        /// registration code.
        /// </summary>
        public int Login(string serverIp, ushort loginPort, string userName, string userPwd, int userType, NetApi.FUNLoginMsgCBEx loginCallback)
        {
            // Returns -1 for null or empty credentials before any unmanaged memory is allocated,
            // so that path has nothing to free.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userPwd))
            {
                return -1;
            }
            // The four strings become unmanaged UTF-8 pointers. All of them are released with
            // Marshal.FreeHGlobal once the native calls are done.
            IntPtr szUtf8Ip = serverIp.ToUtf8Ptr();
            IntPtr szUtf8Session = "".ToUtf8Ptr();
            IntPtr szUtf8UserName = userName.ToUtf8Ptr();
            IntPtr szUtf8Pwd = userPwd.ToUtf8Ptr();
            // This overload sets the internal client version before logging in; the FUNLoginMsgCB
            // overload does not.
            NetApi.NETCLIENT_SetClientInternalVersion(20240116);
            var nLogin = NetApi.NETCLIENT_LoginDirSvr(szUtf8Ip, loginPort, szUtf8Session, szUtf8UserName, szUtf8Pwd, userType);
            // The callback is registered after the login request is issued. A null callback skips
            // registration, and the login code is still returned.
            if (loginCallback != null)
            {
                CommonHelper.LogDebug("regnewloginmsg......");
                var nRes = NetApi.NETCLIENT_RegLoginMsgEx(this.GetHandle(), loginCallback);
            }
            // The pointers are freed only after both native calls, so they stay valid while native
            // code reads them.
            Marshal.FreeHGlobal(szUtf8Ip);
            Marshal.FreeHGlobal(szUtf8Session);
            Marshal.FreeHGlobal(szUtf8UserName);
            Marshal.FreeHGlobal(szUtf8Pwd);
            return nLogin;
        }
        /// <summary>
        /// Follows the same flow as the overload above, but registers a FUNLoginMsgCB through
        /// NETCLIENT_RegLoginMsg.
        /// </summary>
        public int Login(string serverIp, ushort loginPort, string userName, string userPwd,int userType, NetApi.FUNLoginMsgCB loginCallback)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userPwd))
            {
                return -1;
            }
            IntPtr szUtf8Ip = serverIp.ToUtf8Ptr();
            IntPtr szUtf8Session = "".ToUtf8Ptr();
            IntPtr szUtf8UserName = userName.ToUtf8Ptr();
            IntPtr szUtf8Pwd = userPwd.ToUtf8Ptr();
           var nLogin = NetApi.NETCLIENT_LoginDirSvr(szUtf8Ip, loginPort, szUtf8Session, szUtf8UserName, szUtf8Pwd, userType);
            if (loginCallback != null)
            {
                CommonHelper.LogDebug("regloginmsg......");
                var nRes = NetApi.NETCLIENT_RegLoginMsg(this.GetHandle(), loginCallback);
            }
            // The pointers are freed after the login and registration calls, matching the other
            // overload.
            Marshal.FreeHGlobal(szUtf8Ip);
            Marshal.FreeHGlobal(szUtf8Session);
            Marshal.FreeHGlobal(szUtf8UserName);
            Marshal.FreeHGlobal(szUtf8Pwd);
            return nLogin;
         }

        /// <summary>
        /// Unlike Login, this lets the caller choose the user pointer that is handed back to the
        /// callback.
        /// </summary>
        public int RegNewLoginMsg(IntPtr user, NetApi.FUNNewLoginMsgCB loginCallback)
        {
            return NetApi.NETCLIENT_RegNewLoginMsg(user, loginCallback);            
        }

        public int LogoutDirSvr()
        {
            return NetApi.NETCLIENT_LogoutDirSvr();
        }

        /// <summary>
        /// Starts a user-info download and returns nothing. The handle stays local to this method,
        /// so results reach the caller only through callBack.
        /// </summary>
        public void DownloadUserInfo(NetApi.FUNDownUserInfoCB callBack)
        {
            int userInfoHandle = 0;
            // The open call writes userInfoHandle, which the three calls below depend on, so it
            // has to run first.
            NetApi.NETCLIENT_DEVOpenUserInfoDown(ref userInfoHandle);
            // The callback is registered before the start call, with this service's handle as the
            // user pointer.
            NetApi.NETCLIENT_DEVRegUserInfoDownCB(userInfoHandle, this.GetHandle(), callBack);
            NetApi.NETCLIENT_DEVSetUserInfoConfigDown(userInfoHandle, 55);
            // Starting comes last, after the handle, the callback and the configuration are in
            // place.
            NetApi.NETCLIENT_DEVStartUserInfoDown(userInfoHandle);
        }

        /// <summary>
        /// markerCount tells native code how many entries pMarkerInfo holds; neither value is
        /// checked here. Completion comes through a FUNDownDataCB, and the request handle is
        /// written into lpHandle.
        /// </summary>
        public int AddMapMarkers(IntPtr pMarkerInfo, int markerCount, IntPtr pUsr, NetApi.FUNDownDataCB callback, ref int lpHandle)
        {
            return NetApi.NETCLIENT_CMDAddMapMarkers(pMarkerInfo, markerCount, pUsr, callback, ref lpHandle);
        }

        /// <summary>
        /// Reports through a FUNMCMsgCB_L with pUsr, and writes the request handle into lpHandle.
        /// </summary>
        public int DelMapMarker(uint nMarkerID, IntPtr pUsr, NetApi.FUNMCMsgCB_L callback, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCDelMapMarker(nMarkerID, pUsr, callback, ref lpHandle);
        }

        public int AddMapLine(IntPtr pLine, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle)
        {
            return NetApi.NETCLIENT_CMDAddMapLine(pLine, pUsr, pfnDownData, ref lpHandle);
        }

        /// <summary>
        /// Starts the app-info group: the handle written here is the one RegAppInfoCB,
        /// StartAppInfo, StopAppInfo and CloseAppInfo take.
        /// </summary>
        public int OpenAppInfo(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DOWNOpenAppInfo(ref lpHandle);
        }

        public int RegAppInfoCB(int lHandle, IntPtr pUsr, NetApi.FUNDownAppInfoCB fUNDownAppInfoCB)
        {
            return NetApi.NETCLIENT_DOWNRegAppInfoCB(lHandle, pUsr, fUNDownAppInfoCB);
        }

        public int StartAppInfo(int lHandle)
        {
            return NetApi.NETCLIENT_DOWNStartAppInfo(lHandle);
        }

        public int StopAppInfo(int lHandle)
        {
            return NetApi.NETCLIENT_DOWNStopAppInfo(lHandle);
        }

        public int CloseAppInfo(int lHandle)
        {
            return NetApi.NETCLIENT_DOWNCloseAppInfo(lHandle);
        }

        /// <summary>
        /// Opens the device-list download. The handle written here feeds DevSetCharEx,
        /// RegDevDownCbEx, StartDevDownEx, StopDevDownEx and CloseDevDownEx.
        /// </summary>
        public int OpenDevDown(ref int handle)
        {
            return NetApi.NETCLIENT_DEVOpenDevDownEx(ref handle);
        }

        /// <summary>
        /// bUtf8 is true when the caller omits it.
        /// </summary>
        public int DevSetCharEx(int handle, bool bUtf8 = true)
        {
            return NetApi.NETCLIENT_DEVSetCharEx(handle, bUtf8);
        }

        public int RegDevDownCbEx(int handle, IntPtr pUser, NetApi.FUNDownDevCBEx callBack)
        {
            return NetApi.NETCLIENT_DEVRegDevDownCBEx(handle, pUser, callBack);
        }

        /// <summary>
        /// nMgrType and nDevType go to native code unchanged, with no validation here.
        /// </summary>
        public int StartDevDownEx(int lHandle, int nMgrType, int nDevType)
        {
            return NetApi.NETCLIENT_DEVStartDevDownEx(lHandle, nMgrType, nDevType);
        }

        public int StopDevDownEx(int handle)
        {
            return NetApi.NETCLIENT_DEVStopDevDownEx(handle);
        }

        public int CloseDevDownEx(int handle)
        {
            return NetApi.NETCLIENT_DEVCloseDevDownEx(handle);
        }

        /// <summary>
        /// Starts the vehicle-status channel: the lpVSHandle written here is taken by the callback,
        /// device, start, stop and close wrappers.
        /// </summary>
        public int VSOpenVehiStatus(ref int lpVSHandle)
        {
            return NetApi.NETCLIENT_VSOpenVehiStatus(ref lpVSHandle);
        }

        public int VSSetStatusCB(int lVSHandle, IntPtr pUsr, NetApi.FUNVehiStatusCB fUNVehiStatusCB)
        {
            return NetApi.NETCLIENT_VSSetStatusCB(lVSHandle, pUsr, fUNVehiStatusCB);
        }

        /// <summary>
        /// nCount is passed separately from pDevice and is not compared with the array's length.
        /// The same holds for every device-array wrapper in this class.
        /// </summary>
        public int VSSetStatusDevice(int lVSHandle, GPSDeviceIDNO_S[] pDevice, int nCount)
        {
            return NetApi.NETCLIENT_VSSetStatusDevice(lVSHandle, pDevice, nCount);
        }

        public int VSStartVSChan(int lVSHandle)
        {
            return NetApi.NETCLIENT_VSStartVSChan(lVSHandle);
        }

        public int VSStopVSChan(int lVSHandle)
        {
            return NetApi.NETCLIENT_VSStopVSChan(lVSHandle);
        }

        public int VSCloseVehiStatus(int lVSHandle)
        {
            return NetApi.NETCLIENT_VSCloseVehiStatus(lVSHandle);
        }

        /// <summary>
        /// Registers a message-center callback without a handle; pUsr is forwarded together with
        /// funmcMsgCb.
        /// </summary>
        public int MCRegMsgCB(IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb)
        {
            return NetApi.NETCLIENT_MCRegMsgCB(pUsr, funmcMsgCb);
        }
        

        public int MCReleaseMsg(IntPtr pMsg)
        {
            return NetApi.NETCLIENT_MCReleaseMsg(pMsg);
        }

        /// <summary>
        /// Both passwords go to native code as managed strings, unlike Login's UTF-8 buffers. The
        /// request handle is written into lpHandle.
        /// </summary>
        public int ChangeUsrPwd(string szOld, string szNew, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCChangeUsrPwd(szOld, szNew, pUsr, funmcMsgCb, ref lpHandle);
        }

        /// <summary>
        /// szDevIDNO selects the target device. funmcMsgCb and pUsr are forwarded with the text.
        /// </summary>
        public int SendTextEx(string szDevIDNO, string szText, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb)
        {
            return NetApi.NETCLIENT_MCSendTextMoreEx(szDevIDNO, szText, pUsr, funmcMsgCb);
        }
        /// <summary>
        /// 控制终端
        /// </summary>
        /// <param name="szDevIDNO"></param>
        /// <param name="nCtrlType">控制类型</param>
        /// <param name="szUsr"></param>
        /// <param name="szPwd"></param>
        /// <returns></returns>
        public int SendCtrl(string szDevIDNO, int nCtrlType, string szUsr, string szPwd)
        {
            // No callback or handle is involved, so the returned code is the only outcome the
            // caller sees.
            return NetApi.NETCLIENT_MCSendCtrl(szDevIDNO, nCtrlType, szUsr, szPwd);
        }

        public int SetGpsInterval(string szDevIDNO, bool bStart, int nDistance, int nTime, int nType)
        {
            return NetApi.NETCLIENT_MCSetGpsInterval(szDevIDNO, bStart, nDistance, nTime, nType);
        }

        /// <summary>
        /// Takes a FUNMCMsgCB_L and writes no request handle, unlike the video-color and motion
        /// calls below.
        /// </summary>
        public int MCReadDevStatus(string szDevIDNO, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB)
        {
            return NetApi.NETCLIENT_MCReadDevStatus(szDevIDNO, pUsr, fUNMCMsgCB);
        }

        public int MCGetVideoColor(string szDevIDNO, int nChannel, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCGetVideoColor(szDevIDNO, nChannel, pUsr, funmcMsgCb, ref lpHandle);
        }

        /// <summary>
        /// pColor is an unmanaged pointer that the caller prepares; this wrapper neither allocates
        /// nor frees it.
        /// </summary>
        public int MCSetVideoColor(string szDevIDNO, int nChannel, IntPtr pColor, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCSetVideoColor(szDevIDNO, nChannel, pColor, pUsr, funmcMsgCb, ref lpHandle);
        }

        /// <summary>
        /// nCommand, nSpeed and nParam go through unchanged, and no request handle is returned.
        /// </summary>
        public int MCSendPtz(string szDevIDNO, int nChn, int nCommand, int nSpeed, int nParam, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb)
        {
            return NetApi.NETCLIENT_MCSendPtz(szDevIDNO, nChn, nCommand, nSpeed, nParam, pUsr, funmcMsgCb);
        }

        public int MCReadMotionParam(string szDevIDNO, int nChannel, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCReadMotionParam(szDevIDNO, nChannel, pUsr, funmcMsgCb, ref lpHandle);
        }

        /// <summary>
        /// pMotion has the same ownership as pColor: the caller allocates it and frees it.
        /// </summary>
        public int MCSetMotionParam(string szDevIDNO, int nChannel, IntPtr pMotion, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCSetMotionParam(szDevIDNO, nChannel, pMotion, pUsr, funmcMsgCb, ref lpHandle);
        }

        
        /// <summary>
        /// Calls MapApi rather than NetApi, with fixed arguments after trackHandle.
        /// </summary>
        public int InitMarker(int trackHandle)
        {
            return MapApi.MAP_TKInsertMarker(trackHandle, 0, 1);
        }

        /// <summary>
        /// The single-marker counterpart of AddMapMarkers: it takes no count and reports through
        /// FUNMCMsgCB_L instead of FUNDownDataCB.
        /// </summary>
        public int AddMapMarker(IntPtr pMarkerInfo, IntPtr pUsr, NetApi.FUNMCMsgCB_L callback, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCAddMapMarker(pMarkerInfo, pUsr, callback, ref lpHandle);
        }

        /// <summary>
        /// Starts the device-status download: RegDevStatusCB, SetStatusDevice, Start, Stop and
        /// Close all take the handle written here.
        /// </summary>
        public int OpenDevStatusDown(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DEVOpenDevStatusDown(ref lpHandle);
        }

        public int RegDevStatusCB(int lHandle, IntPtr pUsr, NetApi.FUNDownStatusCB fUNDownStatusCB)
        {
            return NetApi.NETCLIENT_DEVRegDevStatusCB(lHandle, pUsr, fUNDownStatusCB);
        }

        public int SetStatusDevice(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount)
        {
            return NetApi.NETCLIENT_DEVSetStatusDevice(lHandle, pDevice, nCount);
        }

        public int StartDevStatusDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVStartDevStatusDown(lHandle);
        }

        public int StopDevStatusDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVStopDevStatusDown(lHandle);
        }

        public int CloseDevStatusDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVCloseDevStatusDown(lHandle);
        }

        /// <summary>
        /// Starts the vehicle-running channel: its handle feeds the callback setters, device add
        /// and delete, list update, start, stop and close.
        /// </summary>
        public int VROpenVehiRun(ref int lpVRHandle)
        {
            return NetApi.NETCLIENT_VROpenVehiRun(ref lpVRHandle);
        }

        /// <summary>
        /// Two callbacks can be set on one handle: running data here, and extended state data
        /// through VRSetStateExDataCB.
        /// </summary>
        public int VRSetRunningCB(int lVRHandle, IntPtr pUsr, NetApi.FUNVehiRunningCB_L fUNVehiRunningCB)
        {
            return NetApi.NETCLIENT_VRSetRunningCB(lVRHandle, pUsr, fUNVehiRunningCB);
        }

        public int VRSetStateExDataCB(int lVRHandle, IntPtr pUsr, NetApi.FUNStateExDataCB fUNVehiStateExDataCB)
        {
            return NetApi.NETCLIENT_VRSetStateExDataCB(lVRHandle, pUsr, fUNVehiStateExDataCB);
        }

        public int VRStartVRChan(int lVRHandle)
        {
            return NetApi.NETCLIENT_VRStartVRChan(lVRHandle);
        }

        public int VRStopVRChan(int lVRHandle)
        {
            return NetApi.NETCLIENT_VRStopVRChan(lVRHandle);
        }

        /// <summary>
        /// Devices are added one at a time by ID and number, rather than as an array; VRDelDevice
        /// removes a device by nDevID alone.
        /// </summary>
        public int VRAddDevice(int lVRHandle, int nDevID, string szDevIDNO)
        {
            return NetApi.NETCLIENT_VRAddDevice(lVRHandle, nDevID, szDevIDNO);
        }

        public int VRDelDevice(int lVRHandle,int nDevID)
        {
            return NetApi.NETCLIENT_VRDelDevice(lVRHandle,nDevID);
        }

        public int VRCloseVehiRun(int lVRHandle)
        {
            return NetApi.NETCLIENT_VRCloseVehiRun(lVRHandle);
        }

        public int VRUpdateDeviceList(int lVRHandle)
        {
            return NetApi.NETCLIENT_VRUpdateDeviceList(lVRHandle);
        }

        /// <summary>
        /// The vehicle-alarm channel follows the same pattern: open, set devices, set callback,
        /// start, stop, close.
        /// </summary>
        public int VaOpenVehiAlarm(ref int lpVAHandle)
        {
            return NetApi.NETCLIENT_VAOpenVehiAlarm(ref lpVAHandle);
        }

        public int VaSetAlarmDevice(int lVAHandle, GPSDeviceIDNO_S[] pDevice, int nCount)
        {
            return NetApi.NETCLIENT_VASetAlarmDevice(lVAHandle, pDevice, nCount);
        }

        public int VaSetAlarmInfoCb(int lVAHandle, IntPtr pUsr, NetApi.FUNAlarmInfoCB fUNAlarmInfoCB)
        {
            return NetApi.NETCLIENT_VASetAlarmInfoCB(lVAHandle, pUsr, fUNAlarmInfoCB);
        }

        public int VaStartVaChan(int lVAHandle)
        {
            return NetApi.NETCLIENT_VAStartVAChan(lVAHandle);
        }

        public int VaStopVaChan(int lVAHandle)
        {
            return NetApi.NETCLIENT_VAStopVAChan(lVAHandle);
        }

        public int VaCloseVehiAlarm(int lVAHandle)
        {
            return NetApi.NETCLIENT_VACloseVehiAlarm(lVAHandle);
        }

        /// <summary>
        /// There are two open variants for the map-tab download. Both write lpHandle, which the
        /// register, start, stop and close wrappers take.
        /// </summary>
        public int OpenMapTabDown(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DEVOpenMapTabDown(ref lpHandle);
        }

        public int OpenMapTabDownEx(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DEVOpenMapTabDownEx(ref lpHandle);
        }

        public int RegMapTabDownCB(int lHandle, IntPtr pUsr, NetApi.FUNDownMapTabCB fUNDownMapTabCB)
        {
            return NetApi.NETCLIENT_DEVRegMapTabDownCB(lHandle, pUsr, fUNDownMapTabCB);
        }

        public int StartMapTabDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVStartMapTabDown(lHandle);
        }

        public int StopMapTabDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVStopMapTabDown(lHandle);
        }

        public int CloseMapTabDown(int lHandle)
        {
            return NetApi.NETCLIENT_DEVCloseMapTabDown(lHandle);
        }

        /// <summary>
        /// The converted coordinates come back through the ref arguments; the return value is the
        /// map call's code.
        /// </summary>
        public int ConvertGps(int nFrom, double fLong, double fLat, int nTo, ref double newLongitude, ref double newLatitude)
        {
            return MapApi.MAP_ConvertGps(nFrom, fLong, fLat, nTo, ref newLongitude, ref newLatitude);
        }

        /// <summary>
        /// The new marker identifier is written into lpMarker. UpdateMarker, SelectMarker and
        /// DeleteMarker take that identifier as lMarker.
        /// </summary>
        public int InsertMarker(int lHandle, ref int lpMarker)
        {
            return MapApi.MAP_InsertMarker(lHandle, ref lpMarker);
        }

        /// <summary>
        /// Coordinates are passed as strings here, not as doubles as in ConvertGps, and lpParam is
        /// optional.
        /// </summary>
        public int UpdateMarker(int lHandle, int lMarker, int nTypeId, string lpszName, string lpszJindu, string lpszWeidu, int nTabType, string lpszColor, string lpszStatus, string lpParam = "")
        {
            return MapApi.MAP_UpdateMarker(lHandle, lMarker, nTypeId, lpszName, lpszJindu, lpszWeidu, nTabType, lpszColor, lpszStatus, lpParam);
        }

        public int SelectMarker(int lHandle, int lMarker)
        {
            return MapApi.MAP_SelectMarker(lHandle, lMarker);
        }

        public int DeleteMarker(int lHandle, int lMarker)
        {
            return MapApi.MAP_DeleteMarker(lHandle, lMarker);
        }

        /// <summary>
        /// Track query: the handle written here is used by the timeout setter, the message, data
        /// and count callbacks, and start, stop and close.
        /// </summary>
        public int VTOpenVehiTrack(ref int lpVTrackHandle)
        {
            return NetApi.NETCLIENT_VTOpenVehiTrack(ref lpVTrackHandle);
        }

        public int VTSetVTrackSetLastRecvTimeout(int lpVTrackHandle, int dwMilliSeconds)
        {
            return NetApi.NETCLIENT_VTSetVTrackSetLastRecvTimeout(lpVTrackHandle, dwMilliSeconds);
        }

        public int VTSetVTrackMsgCB(int lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB)
        {
            return NetApi.NETCLIENT_VTSetVTrackMsgCB(lVTrackHandle, pUsr, fUNVehiTrackMsgCB);
        }

        public int VTSetVTrackDataCB(int lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackDataCB_L fUNVehiTrackDataCB)
        {
            return NetApi.NETCLIENT_VTSetVTrackDataCB(lVTrackHandle, pUsr, fUNVehiTrackDataCB);
        }

        public int VTSetVTrackCountCB(int lVTrackHandle, IntPtr pUsr, NetApi.FUNTrackCountCB_L fUNTrackCountCB)
        {
            return NetApi.NETCLIENT_VTSetVTrackCountCB(lVTrackHandle, pUsr, fUNTrackCountCB);
        }

        /// <summary>
        /// pBegTime and pEndTime are unmanaged pointers that the caller prepares and frees. nType,
        /// nDistance and nParkTime pass through unchecked.
        /// </summary>
        public int VTStartVehiTrack(int lVTrackHandle, string szDevIDNO, IntPtr pBegTime, IntPtr pEndTime, int nType, int nDistance, int nParkTime)
        {
            return NetApi.NETCLIENT_VTStartVehiTrack(lVTrackHandle, szDevIDNO, pBegTime, pEndTime, nType, nDistance, nParkTime);
        }

        public int VTStopVehiTrack(int lVTrackHandle)
        {
            return NetApi.NETCLIENT_VTStopVehiTrack(lVTrackHandle);
        }

        public int VTCloseVehiTrack(int lVTrackHandle)
        {
            return NetApi.NETCLIENT_VTCloseVehiTrack(lVTrackHandle);
        }

        /// <summary>
        /// nCount is forwarded beside pAlarm and is not compared with pAlarm.Length.
        /// </summary>
        public int SetUsrAlarmShield(GPSAlarmShield_S[] pAlarm, int nCount, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle)
        {
            return NetApi.NETCLIENT_MCSetUsrAlarmShield(pAlarm, nCount, pUsr, funmcMsgCb, ref lpHandle);
        }

        /// <summary>
        /// Takes by value the kind of request handle that several calls above write through
        /// lpHandle.
        /// </summary>
        public int MCReleaseHandle(int lHandle)
        {
            return NetApi.NETCLIENT_MCReleaseHandle(lHandle);
        }
       

        /// <summary>
        /// Fence search works like the track group, but its data callback is a
        /// FUNVehiTrackDataCB_Search and its start call takes an array of device IDs.
        /// </summary>
        public int OpenVehiTrackInFence(ref int lpVTrackHandle)
        {
            return NetApi.NETCLIENT_VTOpenVehiTrackInFence(ref lpVTrackHandle);
        }

        public int SetVTrackInFenceMsgCB(int lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB)
        {
            return NetApi.NETCLIENT_VTSetVTrackInFenceMsgCB(lVTrackHandle, pUsr, fUNVehiTrackMsgCB);
        }

        public int SetVTrackInFenceDataCB(int lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackDataCB_Search funVehiTrackDataCbSearch)
        {
            return NetApi.NETCLIENT_VTSetVTrackInFenceDataCB(lVTrackHandle, pUsr, funVehiTrackDataCbSearch);
        }

        /// <summary>
        /// nDevCount is passed beside pDevID without a length check. The position is given as the
        /// strings pJingDu and pWeiDu along with nRadius.
        /// </summary>
        public int StartVehiTrackInFence(int lVTrackHandle, int[] pDevID, int nDevCount, IntPtr pBegTime, IntPtr pEndTime, int nMapType, int nMarkerType, string pJingDu, string pWeiDu, int nRadius)
        {
            return NetApi.NETCLIENT_VTStartVehiTrackInFence(lVTrackHandle, pDevID, nDevCount, pBegTime, pEndTime, nMapType, nMarkerType, pJingDu, pWeiDu, nRadius);
        }

        public int StopVehiTrackInFence(int lVTrackHandle)
        {
            return NetApi.NETCLIENT_VTStopVehiTrackInFence(lVTrackHandle);
        }

        public int CloseVehiTrackInFence(int lVTrackHandle)
        {
            return NetApi.NETCLIENT_VTCloseVehiTrackInFence(lVTrackHandle);
        }

        /// <summary>
        /// Opens the device sub-info download. The handle written here feeds the register,
        /// parameter, start, stop and close wrappers.
        /// </summary>
        public int OpenDevDownSubInfoEx(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DEVOpenDevDownSubInfoEx(ref lpHandle);
        }

        public int RegDevDownCBSubInfoEx(int lpHandle, IntPtr pUser, NetApi.FUNDownDevSubInfoCBEx funDownDevSubInfoCbEx)
        {
            return NetApi.NETCLIENT_DEVRegDevDownCBSubInfoEx(lpHandle, pUser, funDownDevSubInfoCbEx);
        }

        public int StartDevDownSubInfoEx(int lpHandle, int nMgrType, int nDevType)
        {
            return NetApi.NETCLIENT_DEVStartDevDownSubInfoEx(lpHandle, nMgrType, nDevType);
        }

        /// <summary>
        /// nDevCount and nLength are both forwarded with devIds, and neither is compared with the
        /// array here.
        /// </summary>
        public int SetDevDownSubInfoParamEx(int lpHandle, int nDevCount, GPSDeviceIDNO_S[] devIds, int nLength)
        {
            return NetApi.NETCLIENT_DEVSetDevDownSubInfoParamEx(lpHandle, nDevCount, devIds, nLength);
        }

        public int StopDevDownSubInfoEx(int lpHandle)
        {
            return NetApi.NETCLIENT_DEVStopDevDownSubInfoEx(lpHandle);
        }

        public int CloseDevDowSubInfonEx(int lpHandle)
        {
            return NetApi.NETCLIENT_DEVCloseDevDowSubInfonEx(lpHandle);
        }

        //JSON章节
        public int NETCLIENT_JsonOpenDown(ref int lpHandle, int nMainMsgType, int nSubMsgReqType, int nSubMsgRespType)
        {
            // The three message types are fixed when the download is opened. The handle written
            // here drives the register, request, start, stop and close wrappers.
            return NetApi.NETCLIENT_JsonOpenDown(ref lpHandle, nMainMsgType, nSubMsgReqType, nSubMsgRespType);
        }

        /// <summary>
        /// There are two registration forms: this one uses the FUNDownStatusCB delegate type, while
        /// NETCLIENT_JsonRegDownExCB takes a FUNDownJsonCB.
        /// </summary>
        public int NETCLIENT_JsonRegDownCB(int lHandle, IntPtr pUsr, NetApi.FUNDownStatusCB funDownStatusCb)
        {
            return NetApi.NETCLIENT_JsonRegDownCB(lHandle, pUsr, funDownStatusCb);
        }

        public int NETCLIENT_JsonRegDownExCB(int lHandle, IntPtr pUsr, NetApi.FUNDownJsonCB funDownStatusCb)
        {
            return NetApi.NETCLIENT_JsonRegDownExCB(lHandle, pUsr, funDownStatusCb);
        }

        /// <summary>
        /// nLength is forwarded beside strJsonReq rather than taken from it, so the caller must
        /// keep the two consistent.
        /// </summary>
        public int NETCLIENT_JsonSetDownReq(int lHandle, string strJsonReq, int nLength)
        {
            return NetApi.NETCLIENT_JsonSetDownReq(lHandle, strJsonReq, nLength);
        }

        public int NETCLIENT_JsonStartDown(int lHandle)
        {
            return NetApi.NETCLIENT_JsonStartDown(lHandle);
        }

        public int NETCLIENT_JsonStopDown(int lHandle)
        {
            return NetApi.NETCLIENT_JsonStopDown(lHandle);
        }

        public int NETCLIENT_JsonCloseDown(int lHandle)
        {
            return NetApi.NETCLIENT_JsonCloseDown(lHandle);
        }

        /// <summary>
        /// Opens a JSON subscription. The callback, device-list, start, stop and close wrappers
        /// take the handle written here by value.
        /// </summary>
        public int NETCLIENT_JsonOpenSubscribe(ref int lHandle)
        {
            return NetApi.NETCLIENT_JsonOpenSubscribe(ref lHandle);
        }

        public int NETCLIENT_JsonRegSubscribeCB(int lHandle, IntPtr pUsr, NetApi.FUNJsonCB funJsonCb)
        {
            return NetApi.NETCLIENT_JsonRegSubscribeCB(lHandle, pUsr, funJsonCb);
        }

        public int NETCLIENT_JsonSetSubscribeDevices(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount)
        {
            return NetApi.NETCLIENT_JsonSetSubscribeDevices(lHandle, pDevice, nCount);
        }

        public int NETCLIENT_JsonStartSubscribe(int lHandle)
        {
            return NetApi.NETCLIENT_JsonStartSubscribe(lHandle);
        }

        public int NETCLIENT_JsonStopSubscribe(int lHandle)
        {
            return NetApi.NETCLIENT_JsonStopSubscribe(lHandle);
        }

        public int NETCLIENT_JsonCloseSubscribe(int lHandle)
        {
            return NetApi.NETCLIENT_JsonCloseSubscribe(lHandle);
        }
    }
}
