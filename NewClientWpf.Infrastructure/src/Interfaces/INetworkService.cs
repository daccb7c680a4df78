/*
 * Declares the client's contract for its native networking layer. It covers the server version and
 * session, login and logout, map and media setup, and device control and parameter messages. It
 * also covers map markers and lines, plus streams for devices, status, running data, alarms,
 * tracks and JSON messages. Every member except DownloadUserInfo returns an int, and data mostly
 * moves through raw pointers and NetApi callback delegates paired with a user pointer. Most
 * streams share one shape: an Open method writes a handle through a ref parameter, and the
 * register, start, stop and close methods then take that handle.
 */
using NewClientWpf.Apis;
using NewClientWpf.Data;

namespace NewClientWpf.Infrastructure.Interfaces
{
    public interface INetworkService
    {
        int GetSvrVersion();
        /// <summary>
        /// The caller supplies a buffer pointer and its length in nSessLen, instead of receiving a
        /// string back.
        /// </summary>
        int GetSession(nint szSession, int nSessLen);
        int NetInit();


        /// <summary>
        /// Takes both the map server endpoint and the login server endpoint; lang defaults to
        /// "chinese" when omitted.
        /// </summary>
        int MapInitialize(string mapServerIp, int mapPort, string serverIp, int loginPort, string lang = "chinese");

        int MediaInitialize(int nType = 0);
        /// <summary>
        /// Returns void, so user information reaches the caller only through the supplied callback.
        /// </summary>
        void DownloadUserInfo(NetApi.FUNDownUserInfoCB callBack);

        /// <summary>
        /// This overload and the next differ only in callback type (FUNLoginMsgCBEx versus
        /// FUNLoginMsgCB); the port is a ushort here, unlike the int ports of MapInitialize.
        /// </summary>
        int Login(string serverIp, ushort loginPort, string userName, string userPwd, int userType, NetApi.FUNLoginMsgCBEx loginCallback);
        /// <summary>
        /// Обычный вариант
        /// </summary>
        int Login(string serverIp, ushort loginPort, string userName, string userPwd, int userType, NetApi.FUNLoginMsgCB loginCallback);


        int RegNewLoginMsg(nint user, NetApi.FUNNewLoginMsgCB loginCallback);
        int LogoutDirSvr();

        int MCRegMsgCB(nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb);

        int MCReleaseMsg(nint pMsg);

        /// <summary>
        /// Besides the callback, writes a request handle into lpHandle; the video color, motion and
        /// marker requests below follow the same ref-handle pattern.
        /// </summary>
        int ChangeUsrPwd(string szOld, string szNew, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        int SendTextEx(string szDevIDNO, string szText, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb);
        int SendCtrl(string szDevIDNO, int nCtrlType, string szUsr, string szPwd);

        int SetGpsInterval(string szDevIDNO, bool bStart, int nDistance, int nTime, int nType);

        int MCReadDevStatus(string szDevIDNO, nint pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);



        /// <summary>
        /// Converts a longitude/latitude pair from system nFrom to nTo, with the result coming back
        /// through the two ref parameters.
        /// </summary>
        int ConvertGps(int nFrom, double fLong, double fLat, int nTo, ref double newLongitude, ref double newLatitude);


        int MCGetVideoColor(string szDevIDNO, int nChannel, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle);
        int MCSetVideoColor(string szDevIDNO, int nChannel, nint pColor, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle);
        int MCSendPtz(string szDevIDNO, int nChn, int nCommand, int nSpeed, int nParam, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb);

        int MCReadMotionParam(string szDevIDNO, int nChannel, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle);
        int MCSetMotionParam(string szDevIDNO, int nChannel, nint pMotion, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref int lpHandle);

                #region Marker
        int InitMarker(int trackHandle);

        int AddMapMarker(nint pMarkerInfo, nint pUsr, NetApi.FUNMCMsgCB_L callback, ref int lpHandle);


        /// <summary>
        /// Bulk form of AddMapMarker: pMarkerInfo points at markerCount entries, and results arrive
        /// through FUNDownDataCB instead of FUNMCMsgCB_L.
        /// </summary>
        int AddMapMarkers(nint pMarkerInfo, int markerCount, nint pUsr, NetApi.FUNDownDataCB callback, ref int lpHandle);

        /// <summary>
        /// Markers are removed by a uint ID, whereas InsertMarker further down works with int
        /// marker handles.
        /// </summary>
        int DelMapMarker(uint nMarkerID, nint pUsr, NetApi.FUNMCMsgCB_L callback, ref int lpHandle);
        #endregion

        int AddMapLine(nint pLine, nint pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);


        /// <summary>
        /// OpenAppInfo writes the handle that RegAppInfoCB, StartAppInfo, StopAppInfo and
        /// CloseAppInfo take.
        /// </summary>
        int OpenAppInfo(ref int lpHandle);


        int RegAppInfoCB(int lHandle, nint pUsr, NetApi.FUNDownAppInfoCB fUNDownAppInfoCB);


        int StartAppInfo(int lHandle);


        int StopAppInfo(int lHandle);

        int CloseAppInfo(int lHandle);

        int OpenDevDown(ref int handle);



        /// <summary>
        /// bUtf8 defaults to true; the handle is the one OpenDevDown writes, while register, start,
        /// stop and close use the Ex variants.
        /// </summary>
        int DevSetCharEx(int handle, bool bUtf8 = true);

        int RegDevDownCbEx(int handle, nint pUser, NetApi.FUNDownDevCBEx callBack);

        int StartDevDownEx(int lHandle, int nMgrType, int nDevType);


        int StopDevDownEx(int handle);

        int CloseDevDownEx(int handle);

        int VSOpenVehiStatus(ref int lpVSHandle);
        int VSSetStatusCB(int lVSHandle, nint pUsr, NetApi.FUNVehiStatusCB fUNVehiStatusCB);

        /// <summary>
        /// Device lists go as a GPSDeviceIDNO_S array with an explicit nCount; SetStatusDevice,
        /// VaSetAlarmDevice and the JSON subscribe setter use the same pair.
        /// </summary>
        int VSSetStatusDevice(int lVSHandle, GPSDeviceIDNO_S[] pDevice, int nCount);


        int VSStartVSChan(int lVSHandle);

        int VSStopVSChan(int lVSHandle);

        int VSCloseVehiStatus(int lVSHandle);

        int OpenDevStatusDown(ref int lpHandle);

        int RegDevStatusCB(int lHandle, nint pUsr, NetApi.FUNDownStatusCB fUNDownStatusCB);

        int SetStatusDevice(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);


        int StartDevStatusDown(int lHandle);


        int StopDevStatusDown(int lHandle);


        int CloseDevStatusDown(int lHandle);


        int VROpenVehiRun(ref int lpVRHandle);


        /// <summary>
        /// One running-data handle carries two callbacks: FUNVehiRunningCB_L here and
        /// FUNStateExDataCB through VRSetStateExDataCB.
        /// </summary>
        int VRSetRunningCB(int lVRHandle, nint pUsr, NetApi.FUNVehiRunningCB_L fUNVehiRunningCB);


        int VRSetStateExDataCB(int lVRHandle, nint pUsr, NetApi.FUNStateExDataCB fUNVehiStateExDataCB);


        int VRStartVRChan(int lVRHandle);


        int VRStopVRChan(int lVRHandle);


        /// <summary>
        /// Running-data devices are added and removed one at a time rather than by array: by ID
        /// plus szDevIDNO on add, and by ID alone on delete.
        /// </summary>
        int VRAddDevice(int lVRHandle, int nDevID, string szDevIDNO);


        int VRDelDevice(int lVRHandle, int nDevID);


        int VRCloseVehiRun(int lVRHandle);

        int VRUpdateDeviceList(int lVRHandle);

        int VaOpenVehiAlarm(ref int lpVAHandle);
        int VaSetAlarmDevice(int lVAHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        int VaSetAlarmInfoCb(int lVAHandle, nint pUsr, NetApi.FUNAlarmInfoCB fUNAlarmInfoCB);


        int VaStartVaChan(int lVAHandle);

        int VaStopVaChan(int lVAHandle);

        int VaCloseVehiAlarm(int lVAHandle);


        /// <summary>
        /// The plain and Ex openers share the same register, start, stop and close methods.
        /// </summary>
        int OpenMapTabDown(ref int lpHandle);

        int OpenMapTabDownEx(ref int lpHandle);

        int RegMapTabDownCB(int lHandle, nint pUsr, NetApi.FUNDownMapTabCB fUNDownMapTabCB);

        int StartMapTabDown(int lHandle);


        int StopMapTabDown(int lHandle);


        int CloseMapTabDown(int lHandle);
        /// <summary>
        /// InsertMarker writes a marker handle into lpMarker; UpdateMarker, SelectMarker and
        /// DeleteMarker then take it together with lHandle.
        /// </summary>
        int InsertMarker(int lHandle, ref int lpMarker);


        /// <summary>
        /// Name, lpszJindu, lpszWeidu, color and status are all passed as strings; lpParam defaults
        /// to an empty string.
        /// </summary>
        int UpdateMarker(int lHandle, int lMarker, int nTypeId, string lpszName, string lpszJindu, string lpszWeidu, int nTabType, string lpszColor, string lpszStatus, string lpParam = "");

        int SelectMarker(int lHandle, int lMarker);

        int DeleteMarker(int lHandle, int lMarker);

        int VTOpenVehiTrack(ref int lpVTrackHandle);


        /// <summary>
        /// dwMilliSeconds is the timeout in milliseconds; despite its name, lpVTrackHandle is
        /// passed by value.
        /// </summary>
        int VTSetVTrackSetLastRecvTimeout(int lpVTrackHandle, int dwMilliSeconds);



        /// <summary>
        /// A track handle takes three callbacks: messages here, then data and counts in the next
        /// two setters.
        /// </summary>
        int VTSetVTrackMsgCB(int lVTrackHandle, nint pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB);



        int VTSetVTrackDataCB(int lVTrackHandle, nint pUsr, NetApi.FUNVehiTrackDataCB_L fUNVehiTrackDataCB);


        int VTSetVTrackCountCB(int lVTrackHandle, nint pUsr, NetApi.FUNTrackCountCB_L fUNTrackCountCB);

        /// <summary>
        /// The begin and end times are passed as pointers, alongside the int type, distance and
        /// park-time values.
        /// </summary>
        int VTStartVehiTrack(int lVTrackHandle, string szDevIDNO, nint pBegTime, nint pEndTime, int nType, int nDistance, int nParkTime);

        int VTStopVehiTrack(int lVTrackHandle);

        int VTCloseVehiTrack(int lVTrackHandle);

        #region History Messages
        /// <summary>
        /// Shield entries go as an array with nCount, and a request handle comes back through
        /// lpHandle.
        /// </summary>
        int SetUsrAlarmShield(GPSAlarmShield_S[] pAlarm, int nCount, nint pUsr, NetApi.FUNMCMsgCB funmcMsgCb,
        ref int lpHandle);

        int MCReleaseHandle(int lHandle);
        #endregion

        #region Vehicle Intracting

        int OpenVehiTrackInFence(ref int lpVTrackHandle);
        int SetVTrackInFenceMsgCB(int lVTrackHandle, nint pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB);
        int SetVTrackInFenceDataCB(int lVTrackHandle, nint pUsr, NetApi.FUNVehiTrackDataCB_Search funVehiTrackDataCbSearch);
        /// <summary>
        /// Takes device IDs as an int array with nDevCount, a time range by pointer, and strings
        /// pJingDu and pWeiDu with nRadius.
        /// </summary>
        int StartVehiTrackInFence(int lVTrackHandle, int[] pDevID, int nDevCount, nint pBegTime, nint pEndTime, int nMapType, int nMarkerType, string pJingDu, string pWeiDu, int nRadius);
        int StopVehiTrackInFence(int lVTrackHandle);
        int CloseVehiTrackInFence(int lVTrackHandle);
        #endregion

        int OpenDevDownSubInfoEx(ref int lpHandle);
        int RegDevDownCBSubInfoEx(int lpHandle, nint pUser, NetApi.FUNDownDevSubInfoCBEx funDownDevSubInfoCbEx);
        int StartDevDownSubInfoEx(int lpHandle, int nMgrType, int nDevType);
        int SetDevDownSubInfoParamEx(int lpHandle, int nDevCount, GPSDeviceIDNO_S[] devIds, int nLength);
        int StopDevDownSubInfoEx(int lpHandle);
        int CloseDevDowSubInfonEx(int lpHandle);

        /// <summary>
        /// Binds one download handle to a main message type and separate request and response
        /// sub-types; the request text goes in later through NETCLIENT_JsonSetDownReq with its
        /// length.
        /// </summary>
        int NETCLIENT_JsonOpenDown(ref int lpHandle, int nMainMsgType, int nSubMsgReqType, int nSubMsgRespType);
        /// <summary>
        /// Callbacks can be registered in two forms: FUNDownStatusCB here and FUNDownJsonCB in the
        /// Ex form.
        /// </summary>
        int NETCLIENT_JsonRegDownCB(int lHandle, nint pUsr, NetApi.FUNDownStatusCB funDownStatusCb);
        int NETCLIENT_JsonRegDownExCB(int lHandle, nint pUsr, NetApi.FUNDownJsonCB funDownStatusCb);
        int NETCLIENT_JsonSetDownReq(int lHandle, string strJsonReq, int nLength);
        int NETCLIENT_JsonStartDown(int lHandle);
        int NETCLIENT_JsonStopDown(int lHandle);
        int NETCLIENT_JsonCloseDown(int lHandle);
        /// <summary>
        /// JSON subscription follows the stream shape: open, register FUNJsonCB, set a
        /// GPSDeviceIDNO_S array, then start, stop and close.
        /// </summary>
        int NETCLIENT_JsonOpenSubscribe(ref int lHandle);
        int NETCLIENT_JsonRegSubscribeCB(int lHandle, nint pUsr, NetApi.FUNJsonCB funJsonCb);
        int NETCLIENT_JsonSetSubscribeDevices(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        int NETCLIENT_JsonStartSubscribe(int lHandle);
        int NETCLIENT_JsonStopSubscribe(int lHandle);
        int NETCLIENT_JsonCloseSubscribe(int lHandle);


    }


}
