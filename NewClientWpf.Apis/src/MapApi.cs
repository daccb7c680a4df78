/*
 * Declares the managed bindings for a native map library and a separate address-analysis library.
 * The libmapu.dll functions are DllImport entry points that create and drive an embedded map
 * window, its vehicles, markers, images, tracks, geocoders and heat map. Almost every map call
 * takes an Int32 handle that an earlier call hands back through a ref parameter: MAP_InitMap
 * yields the map handle, MAP_InsertMarker, MAP_InsertImage and MAP_TKInsertTrack yield object
 * handles, and MAP_OpenGeocoder yields a geocoder handle. Callback delegates are registered per
 * handle together with a pUsr pointer, and every extern returns an Int32 status.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

//时间：2019-7-16 14：21 
//描述：此文件定义地图相关结构体 和 函数
namespace NewClientWpf.Apis
{
    /// <summary>
    /// Holds only static members: export-name constants, extern methods and nested delegate types,
    /// so no state lives here and callers keep the handles themselves. Any delegate passed to a
    /// Set...CB function must stay referenced by the caller for as long as native code may invoke
    /// it, because the marshaler keeps it alive only for the duration of the registering call.
    /// </summary>
    public class MapApi
    {
        #region 地址解析动态库导出函数名称
        /// <summary>
        /// Export names of the address-analysis library; each constant spells the name of the
        /// delegate type of the same name in the last region, which gives that export's signature,
        /// since these functions have no DllImport declaration here.
        /// </summary>
        public const string MapAnalyzeAddrInit = "MAP_ANALYZE_ADDR_Init";
        public const string MapAnalyzeAddrFree = "MAP_ANALYZE_ADDR_Free";
        public const string MapAnalyzeAddrSetLoginSvrInfo = "MAP_ANALYZE_ADDR_SetLoginSvrInfo";
        public const string MapAnalyzeAddrSetSessionInfo = "MAP_ANALYZE_ADDR_SetSessionInfo";
        public const string MapAnalyzeAddrSetCircleRange = "MAP_ANALYZE_ADDR_SetCircleRange";
        public const string MapAnalyzeAddrStartWork = "MAP_ANALYZE_ADDR_StartWork";
        public const string MapAnalyzeAddrStopWork = "MAP_ANALYZE_ADDR_StopWork";
        public const string MapAnalyzeAddrSetCallBack = "MAP_ANALYZE_ADDR_SetCallBack";
        public const string MapAnalyzeAddrQuery = "MAP_ANALYZE_ADDR_Query";
        public const string MapAnalyzeAddrQueryBatch = "MAP_ANALYZE_ADDR_Query_Batch";
        public const string MapAnalyzeAaddrUpdate = "MAP_ANALYZE_ADDR_Update";
        #endregion

        #region Dll导出函数声明
        /// <summary>
        /// 初始化地图
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_Initialize();

        /// <summary>
        /// 反初始化地图
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_UnInitialize();

        /// <summary>
        /// CharSet.Unicode marshals the string as UTF-16; entries in this class declared without a
        /// CharSet convert their string arguments with the default ANSI setting instead.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_LoadSkin(string strStyle);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_IsInstallMapInfo();

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetMapIPPort(string szIP, Int32 nPort);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetBrowserType(Int32 nBrowserType);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetMapLoadPos(Int32 nLoadPos);

        /// <summary>
        /// Takes a byte instead of bool, so the flag crosses as a single byte, for example 1 or 0,
        /// rather than the four-byte BOOL that bool parameters marshal to elsewhere in this class.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetUseHttps(byte bUseHttps);

        /// <summary>
        /// 创建地图
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_InitMap(Int32 nType, IntPtr hParentWnd, Int32 nZoom, string szJingDu, string szWeiDu, bool bShowTool, string szTheme, bool bShowAddressTip, string lpMapTypeS, ref Int32 lpHandle, bool bMapInfoAddShow = true);

        /// <summary>
        /// lHandle is the value MAP_InitMap wrote into its ref lpHandle argument; the same Int32 is
        /// what the cluster, window, vehicle, marker and toolbar calls below take.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_FreeMap(Int32 lHandle);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetClusterEnable(Int32 lHandle, Int32 enable);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_IsClusterEnable(Int32 lHandle);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_UpdateCluster(Int32 lHandle);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_InitLangague(string lpszLang);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_MoveWnd(Int32 lHandle);

        /// <summary>
        /// The window handle comes back through the ref parameter, so the caller passes an IntPtr
        /// variable, for example IntPtr.Zero, and reads it after the call.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_GetMapWnd(Int32 lHandle, ref IntPtr phWnd);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_IsLoadComplete(Int32 lHandle);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_FlashMap(Int32 lHandle);

        /// <summary>
        /// Both results come back through ref doubles; C# requires the two variables to be assigned
        /// before the call, for example to 0.0, even though the native side writes them.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_FixGps(double fLong, double fLat, ref double OutLong, ref double OutLat);

        /// <summary>
        /// Same output pattern as MAP_FixGps, with the extra integers nFrom and nTo passed through
        /// unchanged to the native side.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_ConvertGps(Int32 nFrom, double fLong, double fLat, Int32 nTo, ref double OutLong, ref double OutLat);

        /// <summary>
        /// The delegate registered here receives vehicle, menu and pop ids as described at
        /// FUNClickMenuCB, alongside a pUsr value.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetClickMenuCB(Int32 lHandle, IntPtr pUsr, FUNClickMenuCB fUNClickMenuCB);

        /// <summary>
        /// CharSet on the import has no effect on FUNMapMarkerCB, whose text arrives as raw IntPtr
        /// values the handler must convert with the Marshal.PtrToString method matching the native
        /// encoding.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetMapMarkerCB(Int32 lHandle, IntPtr pUsr, FUNMapMarkerCB fUNMapMarkerCB);

        /// <summary>
        /// FUNParseAddressCB takes szAddress as a string, so the marshaler converts the native text
        /// before the handler runs; its lUserData has the same Int32 type as the lUserData argument
        /// of MAP_ParseAddress.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetParseAddressCB(Int32 lHandle, IntPtr pUsr, FUNParseAddressCB fUNParseAddressCB);

        /// <summary>
        /// 车辆相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_InsertVehicle(Int32 lHandle, Int32 nVehiId);

        /// <summary>
        /// Vehicle ids are supplied by the caller, as in MAP_InsertVehicle, rather than handed back
        /// through a ref parameter like marker, image and track handles.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetVehicleName(Int32 lHandle, Int32 nVehiId, string lpszName);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetVehiMenu(Int32 lHandle, Int32 nVehiId, Int32 nIndex, string lpszName, bool bPopMenu);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetVehiPopMenuName(Int32 lHandle, Int32 nVehiId, Int32 nIndex, Int32 nPopIndex, string lpszPopName);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DelVehiPopMenu(Int32 lHandle, Int32 nVehiId, Int32 nIndex, Int32 nBegIndex);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DelVehiMenu(Int32 lHandle, Int32 nVehiId, Int32 nIndex);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetVehiIcon(Int32 lHandle, Int32 nVehiId, Int32 nIconIndex);

        /// <summary>
        /// The coordinate, speed, time and status arguments are marshaled as Unicode strings, as in
        /// MAP_UpdateVehicleEx.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_UpdateVehicle(Int32 lHandle, Int32 nVehiId, string lpszjindu, string lpszWeidu, Int32 nHuangXiang, Int32 nStatus, string lpszSpeed, string lpszTime, string lpszStatus);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_UpdateVehicleByList(Int32 lHandle);

        /// <summary>
        /// Takes the same arguments as MAP_UpdateVehicle plus nIconClass at the end; position,
        /// speed and time travel as text, so the caller formats numbers before the call.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_UpdateVehicleEx(Int32 lHandle, Int32 nVehiId, string lpszjindu, string lpszWeidu, Int32 nHuangXiang, Int32 nStatus, string lpszSpeed, string lpszTime, string lpszStatus, Int32 nIconClass);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SelectVehicle(Int32 lHandle, Int32 nVehiId);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_CenterVehicle(Int32 lHandle, Int32 nVehiId);

        /// <summary>
        /// Per-vehicle track points go through the map handle and vehicle id, whereas the MAP_TK
        /// functions below work on their own track handle.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_PushTrackPoint(Int32 lHandle, Int32 nVehiId, string lpszjindu, string lpszWeidu);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DrawTrackPoint(Int32 lHandle, Int32 nVehiId);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DeleteTrackPoint(Int32 lHandle, Int32 nVehiId);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DeleteVehicle(Int32 lHandle, Int32 nVehiId);

        /// <summary>
        /// 标记相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_InsertMarker(Int32 lHandle, ref Int32 lpMarker);

        /// <summary>
        /// lMarker is the value MAP_InsertMarker wrote through its ref parameter. The empty-string
        /// default of lpParam is compiled into each call site that omits it, so the native side
        /// receives an empty string rather than a null pointer.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_UpdateMarker(Int32 lHandle, Int32 lMarker, Int32 nTypeId, string lpszName, string lpszJindu, string lpszWeidu, Int32 nTabType, string lpszColor, string lpszStatus, string lpParam = "");

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SelectMarker(Int32 lHandle, Int32 lMarker);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DeleteMarker(Int32 lHandle, Int32 lMarker);

        /// <summary>
        /// 图片相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_InsertImage(Int32 lHandle, ref Int32 lpImage);

        /// <summary>
        /// lImage is the value from MAP_InsertImage; note the argument order lpszLat then lpszLng,
        /// followed by the icon file, its width and height, and the pop-up content.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_UpdateImage(Int32 lHandle, Int32 lImage, string lpszLabel, string lpszLat, string lpszLng, string lpIconFile, Int32 nIconWidth, Int32 nIconHeight, string lpPopWinContent);

        /// <summary>
        /// Despite the lp prefix, lpImage here is the Int32 image value itself, not a pointer.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SelectImage(Int32 lHandle, Int32 lpImage);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_DeleteImage(Int32 lHandle, Int32 lpImage);

        /// <summary>
        /// 轨迹相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKInsertTrack(Int32 lHandle, ref Int32 lpTrack);

        /// <summary>
        /// Track functions take the track handle written by MAP_TKInsertTrack, not the map handle.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_TKSetTrackColor(Int32 lTrack, string lpszColor);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKSetTrackWeight(Int32 lTrack, Int32 nWeight);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKSetTrackOpacity(Int32 lTrack, Int32 nOpacity);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_TKPushPoint(Int32 lTrack, string lpszjindu, string lpszWeidu);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKDrawPoint(Int32 lTrack);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKShowDirection(Int32 lTrack, Int32 nShow);

        /// <summary>
        /// nIndex picks a marker within the track; the same nIndex is what the update, select and
        /// delete marker calls below take.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKInsertMarker(Int32 lTrack, Int32 nIndex, Int32 nIconIndex);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_TKUpdateMarker(Int32 lTrack, Int32 nIndex, string lpszName, string lpszjindu, string lpszWeidu, Int32 nHuangXiang, Int32 nStatus, string lpszLabel, string lpszStatus, bool bShow, string lpszSpeed, string lpszTime);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKSelectMarker(Int32 lTrack, Int32 nIndex);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKDeleteMarker(Int32 lTrack, Int32 nIndex);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_TKDeleteTrack(Int32 lTrack);

        /// <summary>
        /// 工具栏相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_ChangeToolbar(Int32 lHandle, Int32 nId, bool bNormal);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_ShowToolbar(Int32 lHandle, Int32 nId, bool bShow);

        /// <summary>
        /// Declared without CharSet, so both coordinate strings are converted to ANSI text, unlike
        /// MAP_SetCenter below, which sends UTF-16.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_ParseAddress(Int32 lHandle, string szJing, string szWeiDu, Int32 lUserData);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_SetCenter(Int32 lHandle, string szJing, string szWeiDu, Int32 nZoom, bool bForce);

        /// <summary>
        /// pLevel must point to writable unmanaged memory the caller allocates, for example with
        /// Marshal.AllocHGlobal, then reads after the call and frees.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_GetZoomLevel(Int32 lMapHandle, IntPtr pLevel);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetZoomLevel(Int32 lMapHandle, Int32 nLevel);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_ShowAddressTip(Int32 lHandle, string szAddress);

        /// <summary>
        /// 地址解析相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_OpenGeocoder(Int32 nMapType, Int32 nBufCount, Int32 nThrdCount, ref Int32 lpGeocoder);

        /// <summary>
        /// Registers FUNGeocoderAddressCB, whose success flag is a four-byte bool and user data an
        /// Int32; MAP_SetGeocoderCBEx registers FUNGeocoderAddressCBTwo, which also reports a city,
        /// uses a one-byte flag and carries user data as an IntPtr.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetGeocoderCB(Int32 lGeocoder, IntPtr pUsr, FUNGeocoderAddressCB fUNGeocoderAddressCB);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetGeocoderCBEx(Int32 lGeocoder, IntPtr pUsr, FUNGeocoderAddressCBTwo fUNGeocoderAddressCBTwo);

        /// <summary>
        /// Fills a caller-supplied StringBuilder: allocate it with enough capacity and pass that
        /// capacity as nAddrLen, for example new StringBuilder(256) with 256, so the native side
        /// knows how much it may write.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_GetCeoAddress(Int32 lGeocoder, string szJingDu, string lpszWeiDu, StringBuilder lpszAddress, Int32 nAddrLen);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_GetCeoCity(Int32 lGeocoder, string szJingDu, string lpszWeiDu, StringBuilder lpszCity, Int32 nCityLen);

        /// <summary>
        /// Returns no address itself, so the text has to come through a callback registered on the
        /// same geocoder; lUserData is an IntPtr, the same type as in FUNGeocoderAddressCBTwo.
        /// </summary>
        [DllImport("libmapu.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MAP_GeocoderAddress(Int32 lGeocoder, string szJingDu, string lpszWeiDu, IntPtr lUserData);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_CloseGeocoder(Int32 lGeocoder);

        /// <summary>
        /// Ties a geocoder handle from MAP_OpenGeocoder to a map handle from MAP_InitMap.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_SetMapHandle(Int32 lGeocoder, Int32 mapHandle);

        /// <summary>
        /// 热力图相关
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_Heatmap_InsertVehicle(Int32 lHandle, Int32 nVehiId);

        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_Heatmap_DeleteVehicle(Int32 lHandle, Int32 nVehiId);

        [DllImport("libmapu.dll", CharSet = CharSet.Unicode)]
        public static extern Int32 MAP_Heatmap_UpdateVehicle(Int32 lHandle, Int32 nVehiId, string lpszjindu, string lpszWeidu);

        /// <summary>
        /// nRadius and nMaxItensity are passed straight through; vehicle positions for the heat map
        /// are supplied by id through MAP_Heatmap_UpdateVehicle.
        /// </summary>
        [DllImport("libmapu.dll")]
        public static extern Int32 MAP_Heatmap_Update(Int32 lHandle, Int32 nRadius, Int32 nMaxItensity);
        #endregion

        #region 回调函数
        /// <summary>
        /// 回调: 车辆标记点击菜单回调
        /// </summary>
        /// <param name="nVehiId">车辆Id</param>
        /// <param name="nMenuId">菜单Id</param>
        /// <param name="nPopId">弹出Id</param>
        /// <param name="pUsr">用户数据</param>
        public delegate void FUNClickMenuCB(Int32 nVehiId, Int32 nMenuId, Int32 nPopId, IntPtr pUsr);

        /// <summary>
        /// 回调: 地图标记回调
        /// </summary>
        /// <param name="nMarkerType">标记 ID</param>
        /// <param name="szJingDu">标记经度</param>
        /// <param name="szWeiDu">标记纬度</param>
        /// <param name="szColor">标记颜色</param>
        /// <param name="pUsr">用户数据</param>
        public delegate void FUNMapMarkerCB(Int32 nMarkerType, IntPtr szJingDu, IntPtr szWeiDu, IntPtr szColor, IntPtr pUsr);


        /// <summary>
        /// 回调: 解析地址回调
        /// </summary>
        /// <param name="bSuc">是否解析成功</param>
        /// <param name="szAddress">地址</param>
        /// <param name="lUserData">用户数据</param>
        /// <param name="error">错误代码</param>
        /// <param name="pUsr">用户数据</param>
        public delegate void FUNParseAddressCB(bool bSuc, string szAddress, Int32 lUserData, Int32 error, IntPtr pUsr);


        /// <summary>
        /// 回调: 地址解析回调
        /// </summary>
        /// <param name="bSuc">是否解析成功</param>
        /// <param name="szAddress">地址</param>
        /// <param name="lUserData">用户数据</param>
        /// <param name="error">错误代码</param>
        /// <param name="pUsr">用户数据</param>
        public delegate void FUNGeocoderAddressCB(bool bSuc, IntPtr szAddress, Int32 lUserData, Int32 error, IntPtr pUsr);

        /// <summary>
        /// 回调: 地址解析回调Two
        /// </summary>
        /// <param name="bSuc">是否解析成功</param>
        /// <param name="szAddress">地址</param>
        /// <param name="szCity">城市</param>
        /// <param name="lUserData">用户数据</param>
        /// <param name="error">错误代码</param>
        /// <param name="pUsr">用户数据</param>
        public delegate void FUNGeocoderAddressCBTwo(byte bSuc, IntPtr szAddress, IntPtr szCity, IntPtr lUserData, Int32 error, IntPtr pUsr);

        /// <summary>
        /// 回调: 地址解析服务结果回调
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate Int32 FUNMapAnalyzeAddrCB(Int32 nRawMapType, double rawLng, double rawLat, IntPtr addrPtr, Int32 addrLen, bool needUpdate, Int32 errCode, IntPtr pData);

        /// <summary>
        /// 回调: 地址解析服务消息回调
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FUNMapAnalyzeAddrMsgCB(Int32 nMsgType, Int32 nSubType, Int32 nErrCode);
        #endregion 回调函数

        #region 地址解析动态库函数委托
        /// <summary>
        /// Signature of the export named by MapAnalyzeAddrInit; pMsgCallBack is a Cdecl
        /// FUNMapAnalyzeAddrMsgCB that must stay referenced while the library can call it. These
        /// delegate types carry no UnmanagedFunctionPointer attribute, so the platform default
        /// calling convention applies when they are bound to exports.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_Init(FUNMapAnalyzeAddrMsgCB pMsgCallBack, Int32 nMaxOnceQueryCount, Int32 nAddressValidDay, Int32 nQueryThreadNum, Int32 nReqSvrTimeOut);
        public delegate Int32 MAP_ANALYZE_ADDR_Free();
        /// <summary>
        /// uPort is a UInt16, so ports range from 0 to 65535; with no CharSet given, string
        /// parameters in these delegates marshal as ANSI.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_SetLoginSvrInfo(string serverIp, UInt16 uPort);
        public delegate Int32 MAP_ANALYZE_ADDR_SetSessionInfo(string session);
        public delegate Int32 MAP_ANALYZE_ADDR_SetCircleRange(Int32 nCircleRange);
        public delegate Int32 MAP_ANALYZE_ADDR_StartWork();
        public delegate Int32 MAP_ANALYZE_ADDR_StopWork();
        /// <summary>
        /// Registers the FUNMapAnalyzeAddrCB result callback, which returns an Int32 to the library
        /// and gets the address as addrPtr plus addrLen rather than as a managed string.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_SetCallBack(FUNMapAnalyzeAddrCB funMapAnalyzeAddrCb);
        /// <summary>
        /// The timeout is an Int32 count of milliseconds, as in the batch call; pData is an opaque
        /// pointer handed to native code unchanged.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_Query(Int32 nMapType, double lng, double lat, IntPtr pData, Int32 dwMilSecTimeOut);
        /// <summary>
        /// queryInfo points to nQuerySize entries laid out in unmanaged memory by the caller, in a
        /// layout defined on the native side.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_Query_Batch(Int32 nMapType, IntPtr queryInfo, Int32 nQuerySize, Int32 miliSecTimeOut);
        /// <summary>
        /// addrDetail is a plain string parameter, so like the strings in SetLoginSvrInfo and
        /// SetSessionInfo it marshals as ANSI by default.
        /// </summary>
        public delegate Int32 MAP_ANALYZE_ADDR_Update(Int32 nMapType, double lng, double lat, string addrDetail, IntPtr pData);
        #endregion
    }
}
