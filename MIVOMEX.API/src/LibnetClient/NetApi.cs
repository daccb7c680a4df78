using MIVOMEX.Entity;
using System;
using System.Runtime.InteropServices;

namespace MIVOMEX.API.LibnetClient
{
    /// <summary>
    /// Static P/Invoke declarations for libnetclient.dll and libAudioDecoder.dll. Most features use
    /// the same handle lifecycle: Open fills a ref IntPtr handle, then callbacks are registered,
    /// then Start, Stop and Close are called on that handle. Any delegate passed to a Reg/Set call
    /// must stay referenced from managed code while the native side may still call it. The
    /// marshaller does not keep it alive, and a collected delegate leaves native code calling freed
    /// memory. Strings use the DllImport default ANSI marshalling unless CharSet says otherwise.
    /// </summary>
    public class NetApi
    {
        //
        // Summary:
        //     获取角色权限
        //
        // Parameters:
        //   szMids:
        //     *[in]接收一级菜单的缓冲区指针
        //
        //   lenMids:
        //     [in]接收一级菜单的缓冲区大小
        //
        //   szBids:
        //     *[in]接收二级菜单的缓冲区指针
        //
        //   lenBids:
        //     [in]接收二级菜单的缓冲区大小
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetRole(System.Text.StringBuilder szMids, int lenMids, System.Text.StringBuilder szBids, int lenBids);

        //
        // Summary:
        //     设置设备状态回调函数
        //
        // Parameters:
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDeviceChangeCB:
        //     [in]设备状态变化回调函数
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVDeviceChangeCB(IntPtr pUsr, NetApi.FUNDeviceChangeCB fUNDeviceChangeCB);

        //
        // Summary:
        //     发送指令
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nCtrlType:
        //     [in]控制指令
        //
        //   szUsr:
        //     *[in]授权用户
        //
        //   szPwd:
        //     *[in]授权密码
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendCtrl(string szDevIDNO, int nCtrlType, string szUsr, string szPwd);

        // Summary:
        //     获取设备最新抓拍
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nChn:
        //     [in]通道号1~4
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCGetLastestSnapshot(string szDevIDNO, int nChn, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB, ref IntPtr lpHandle);
        //
        // Summary:
        //     生成MD5密码
        //
        // Parameters:
        //   szPwd:
        //     *[in]密码
        //
        //   szEncrypt:
        //     *[out]MD5密码（多字节字符串)
        //
        //   nEncryLen:
        //     [in]MD5密码长度
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_Md5Encrypt(string szPwd, System.Text.StringBuilder szEncrypt, int nEncryLen);
        //
        // Summary:
        //     获取会话码
        //
        // Parameters:
        //   szSession:
        //     [in]会话码缓冲区
        //
        //   nSessLen:
        //     [in]缓冲区长度
        //
        // Returns:
        //     返回0, 表示成功;负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetSession(IntPtr szSession, int nSessLen);
        //
        // Summary:
        //     设置会话码
        //
        // Parameters:
        //   szSession:
        //     [in]会话码
        //
        // Returns:
        //     返回0, 表示成功;负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetSession(string szSession);
        //
        // Summary:
        //     检查设备在线
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]需要检查的设备列表
        //
        //   szServer:
        //     调度服务器
        //
        //   usPort:
        //     调度服务器端口，0表示用检索到的服务器
        //
        // Returns:
        //     返回0, 表示成功;负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CheckOnline(string szDevIDNO, string szServer, ushort usPort);
        //
        // Summary:
        //     获取设备最小无预置NO
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备号
        //
        //   nChn:
        //     [in]通道 1~4
        //
        //   szServer:
        //     调度服务器
        //
        //   usPort:
        //     调度服务器端口，0表示用检索到的服务器
        //
        // Returns:
        //     返回0, 表示成功;负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_FreePresetGet(string szDevIDNO, int nChn, string szServer, ushort usPort, ref int lpFreePresetNO);
        //
        // Summary:
        //     创建HTTP GET命令
        //
        // Parameters:
        //   lpHandle:
        //     [out]HTTP句柄
        //
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   szParam:
        //     *[in]命令名称及参数
        //
        //   szContent:
        //     *[in]服务内容
        //
        // Returns:
        //     负数，创建失败，无需关闭句柄;大于或等于0，成功，需要关闭句柄
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MNOpenNormalCmd(ref IntPtr lpHandle, string szDevIDNO, string szParam, string szContent);
        //
        // Summary:
        //     发送ptz报文
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备号
        //
        //   nChn:
        //     [in]通道 1~4
        //
        //   nCommand:
        //     [in]命令
        //
        //   nSpeed:
        //     [in]速度大小1~8
        //
        //   nParam:
        //     [in]参数
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     [in]回调函数
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendPtz(string szDevIDNO, int nChn, int nCommand, int nSpeed, int nParam, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb);
        //
        // Summary:
        //     添加地图线路
        //
        // Parameters:
        //   pLine:
        //     *[in]线路
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CMDAddMapLine(IntPtr pLine, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置设备离线下载任务
        //
        // Parameters:
        //   pDevTask:
        //     *[in]任务
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetDevOflTask(IntPtr pDevTask, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置多设备离线下载任务
        //
        // Parameters:
        //   pDevice:
        //     *[in]设备列表
        //
        //   nDevCount:
        //     [in]设备个数
        //
        //   nFileID:
        //     [in]文件编号
        //
        //   nFileType:
        //     [in]文件类型
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetMulDevOflTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);

        //
        // Summary:
        //     设置多设备离线下载任务
        //
        // Parameters:
        //   pDevice:
        //     *[in]设备列表
        //
        //   nDevCount:
        //     [in]设备个数
        //
        //   nFileID:
        //     [in]文件编号
        //
        //   nFileType:
        //     [in]文件类型
        //
        //   cLevel:
        //     [in]级别
        //
        //   nServerPort:
        //     [in]服务器端口
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功

        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetMulDevOflTaskEx(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, byte cLevel, int nServerPort, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置多设备离线下载任务及级别
        //
        // Parameters:
        //   pDevice:
        //     *[in]设备列表
        //
        //   nDevCount:
        //     [in]设备个数
        //
        //   nFileID:
        //     [in]文件编号
        //
        //   nFileType:
        //     [in]文件类型
        //
        //   cLevel:
        //     [in]级别
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetMulDevOflTaskAndLevel(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, int cLevel, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        /// <summary>
        /// Deletes offline download tasks for a list of devices. The array goes to native code as a
        /// pointer to its first element, so nDevCount must not exceed pDevice.Length. lpHandle
        /// receives a handle that NETCLIENT_CMDReleaseHandle closes, per that method's own comment.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCDelDevOflTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     删除文件
        //
        // Parameters:
        //   szFileIDs:
        //     *[in]文件编号
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCDelDevOflFiles(string szFileIDs, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     删除文件数据
        //
        // Parameters:
        //   szTaskIDs:
        //     *[in]任务编号
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   pfnDownData:
        //     [in]回调函数
        //
        //   lpHandle:
        //     [out]句柄指针
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCDelDevOflByTaskIDs(string szTaskIDs, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref IntPtr lpHandle);
        //
        // Summary:
        //     关闭lhandle，Open命令返回的句柄,所有的句柄都用这个方法
        //
        // Parameters:
        //   lHandle:
        //     句柄
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CMDReleaseHandle(IntPtr lHandle);
        /// <summary>
        /// Opens the hardware info session. The handle written to lpHandle is the one passed to the
        /// Query, Reg, Start, Stop and Close calls below.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenDevHardWareInfo(ref IntPtr lpHandle, int nAiModuleMatchStatus, string pszAiModuleVersion, string pszMainModuleVersion);
        /// <summary>
        /// pData is marshalled as an ANSI string, and nlen is passed as given. Keep nlen consistent
        /// with the string that is actually sent.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_HardWareInfoQuery(IntPtr lHandle, int nType, string pData, int nlen);
        /// <summary>
        /// The callback receives a native buffer and its length. Nothing here shows the buffer
        /// living past the call, so copy out what is needed before returning. Keep the delegate
        /// referenced until NETCLIENT_CloseDevHardWareInfo.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegDevHardWareInofExCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNUserTransparentCB funUserTransparentCB);
        /// <summary>
        /// Call this only after the callback is registered, or early replies have no receiver.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StartDevHardWareInfo(IntPtr lHandle);
        /// <summary>
        /// Stop comes before Close in every lifecycle in this class.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopDevHardWareInfo(IntPtr lHandle);
        /// <summary>
        /// After this call the handle must not be used again.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseDevHardWareInfo(IntPtr lHandle);
        /// <summary>
        /// This overload reports progress through FnDownloadProgress. The one further down takes
        /// FUNMCMsgCB_LNew, and the delegate type picks the entry point's signature. pData points
        /// to len bytes owned by the caller.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StorePicUploadEx(string szDevIDNO, string szFileName, IntPtr pData, int len, NetApi.FnDownloadProgress fnDownloadProgress);
        /// <summary>
        /// Stops shooting on the given camera of the device. The camera ID is passed as given.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StopShotEx(string pszDevIDNO, int nCameraID);
        /// <summary>
        /// pData and len describe a caller-owned buffer. fnOnFileReady must stay referenced until
        /// it reports the file, because the call returns before that.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_ImmediateShotEx(string pszDevIDNO, string pszTargetDir, IntPtr pData, int len, NetApi.FnOnFileReady fnOnFileReady);
        /// <summary>
        /// Returns a pointer into native memory, not a copy. bChanged is written by the callee.
        /// Read the block before calling NETCLIENT_TaxiCS_GetVehicleStatusEnd, the paired call by
        /// name.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr NETCLIENT_TaxiCS_GetVehicleStatusBegin(ref int bChanged);
        /// <summary>
        /// Same as the Begin above, but DataLen receives the size of the returned block.
        /// Marshalling past DataLen bytes reads outside it.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr NETCLIENT_TaxiCS_GetVehicleStatusBeginEx(ref int DataLen);
        /// <summary>
        /// Ends the Begin/BeginEx read. After this call the pointer returned by Begin should not be
        /// dereferenced.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_GetVehicleStatusEnd();
        /// <summary>
        /// All three buffers are allocated by the caller, for example with Marshal.AllocHGlobal,
        /// and must be at least the given lengths. The caller also frees them after reading.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetNameAndRole(IntPtr szName, int lenName, IntPtr szMids, int lenMids, IntPtr szBids, int lenBids);
        /// <summary>
        /// The user ID, company ID and the value named nSid are written through the three ref ints.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetUsrAndCompanyAndSid(ref int userId, ref int nCompanyId, ref int nSid);
        /// <summary>
        /// Sets the callback that status subscription replies go to. The delegate must outlive the
        /// subscription.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_SetSubscribeStatusCallback(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L);
        /// <summary>
        /// Starts the status subscription. It takes the same user pointer and callback shape as the
        /// setter above.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_SubscribeStatus(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L);
        /// <summary>
        /// pData is a caller-owned block of len bytes that holds the parameters.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_SetDevParam(string szDevIDNO, IntPtr pData, int len);
        /// <summary>
        /// The entity is passed without ref. The len argument should match its native size, for
        /// example the value of Marshal.SizeOf.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_QueryDevParam(string szDevIDNO, Data_SvrQueryDevParam pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// The same rules as the query above apply: len is the native size of the passed entity,
        /// and the callback must stay referenced until it fires.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_ControlDev(string szDevIDNO, Data_SvrCtrlDev pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// There is no payload, only the device number and a callback for the reply.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_QueryPosInfo(string szDevIDNO, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// len is the native size of the trace control entity passed.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_PosTraceCtrl(string szDevIDNO, Data_SvrPosTraceCtrl pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// data points to len bytes of text. The encoding is whatever the caller wrote into the
        /// buffer, since no string marshalling takes place.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_TextSend(string szDevIDNO, IntPtr data, int len);
        /// <summary>
        /// Replies come through the IntPtr-based FUNMCMsgCB_L rather than FUNMCMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_SetEvent(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// The same shape as SetEvent: a caller buffer of len bytes and an FUNMCMsgCB_L reply.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_QuestionSend(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// len is the native size of the callback request entity.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_PhoneCallback(string szDevIDNO, Data_SvrPhoneCallback pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// pData points to len bytes. This call registers no reply callback.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_SetPhoneDirectory(string szDevIDNO, IntPtr pData, int len);
        /// <summary>
        /// len is the native size of the vehicle control entity.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_VehicleCtrl(string szDevIDNO, Data_SvrVehicleCtrl pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// This variant has a reply callback. ImmediateShotEx above takes a target directory and a
        /// file-ready callback instead.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_ImmediateShot(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// This call has no explicit calling convention, which is the same as the StdCall written
        /// on its neighbours under the platform default.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_StorePicSearch(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// pData and len describe the upload request. The reply comes through FUNMCMsgCB_L.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StoreMediaUpload(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// This variant reports through a message callback. The Ex overloads report progress
        /// instead.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StorePicUpload(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// This is an overload of the Ex call above that differs only in the callback type. Native
        /// code writes progress through the ref parameters of FUNMCMsgCB_LNew.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_StorePicUploadEx(string szDevIDNO, string szFileName, IntPtr pData, int len, NetApi.FUNMCMsgCB_LNew fUNMCMsgCB);
        /// <summary>
        /// pData is a caller buffer of len bytes. Keep it valid until the call returns.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_OrderTaskSend(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// Sends an answer result with no reply callback.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_AnswerResultSend(string szDevIDNO, IntPtr pData, int len);
        /// <summary>
        /// ID is passed as a pointer with a length rather than as an int. Point it at len bytes
        /// that hold the order ID.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_CenterCancelOrder(string szDevIDNO, IntPtr ID, int len);
        /// <summary>
        /// len is the native size of the pass-through entity.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TaxiCmd_DownUnvTrans(string szDevIDNO, Data_SvrPerEquInsDownUnvTrans pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        /// <summary>
        /// The reply to the search comes through FUNMCMsgCB_L.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_AudioSearch(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// Takes only the device number.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_ConfirmAlarm(string szDevIDNO);
        /// <summary>
        /// Takes only the device number, like ConfirmAlarm.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_RelieveAlarm(string szDevIDNO);
        /// <summary>
        /// pData is a caller buffer of len bytes.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_PatrolDev(string szDevIDNO, IntPtr pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// len is the native size of the entity passed.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_CleanTerminalStoreDriverInfo(string szDevIDNO, Data_SvrCleanDriverWorkQualiInfo pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        // Summary:
        //     初始化，调用库之前必须调用
        //
        // Parameters:
        //   bPriorRGB16:
        //     *[in]是否优先使用16位的色彩,0可以根据不同的操作系统自适应(可能跟操作系统的绘图能力匹配不上)，1优先使用16位，2表示优先使用24位
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_Initialize(int bPriorRGB16 = 0);
        //
        // Summary:
        //     反初始化，调用库之后必须调用
        [DllImport("libnetclient.dll")]
        public static extern void NETCLIENT_UnInitialize();
        //
        // Summary:
        //     设置几次尝试登陆，0表示一直尝试
        //
        // Parameters:
        //   nCount:
        //     *[in]登陆尝试次数
        [DllImport("libnetclient.dll")]
        public static extern void NETCLIENT_SetRecntCount(int nCount);

        /// <summary>
        /// Returns the user ID as an int. The callee's value is available only after login.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetUserId();
        
        /// <summary>
        /// Returns an int ID, like GetUserId.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetAdminId();

        /// <summary>
        /// Returns an int flag. FUNNewLoginMsgCB's own comment uses 1 for an administrator and 0
        /// otherwise.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_IsAdmin();

        /// <summary>
        /// The caller allocates accountName with at least maxLen bytes and frees it after reading.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetAccountName(IntPtr accountName,int maxLen);

        /// <summary>
        /// Registers the login callback that carries a data block and its length. The delegate must
        /// stay referenced for as long as login messages can arrive, including on reconnect.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegLoginMsgEx(IntPtr pUsr, NetApi.FUNLoginMsgCBEx fUNLoginMsgCB);

        /// <summary>
        /// Registers the login callback that carries client ID, admin flag and account name. The
        /// same lifetime rule applies as above.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegNewLoginMsg(IntPtr pUsr, NetApi.FUNNewLoginMsgCB fUNLoginMsgCB);

        //
        // Summary:
        //     注册登陆回调函数
        //
        // Parameters:
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNLoginMsgCB:
        //     *[in]回调函数
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegLoginMsg(IntPtr pUsr, NetApi.FUNLoginMsgCB fUNLoginMsgCB);

        //
        // Summary:
        //     登录调度服务器
        //
        // Parameters:
        //   pSvrIP:
        //     *[in]服务器地址
        //
        //   usPort:
        //     *[in]服务器端口
        //
        //   szCompany:
        //     *[in]单位名
        //
        //   szUsr:
        //     *[in]操作员
        //
        //   szPwd:
        //     *[in]用户密码
        //
        //   nType:
        //     *[in]登录类型
        //
        // Returns:
        //     返回0, 表示成功，负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_LoginDirSvr(string pSvrIP, ushort usPort, string szCompany, string szUsr, string szPwd, int nType);
        //
        // Summary:
        //     登录调度服务器
        //
        // Parameters:
        //   pSvrIP:
        //     *[in]服务器地址
        //
        //   usPort:
        //     *[in]服务器端口
        //
        //   szCompany:
        //     *[in]单位名
        //
        //   szUsr:
        //     *[in]操作员
        //
        //   szPwd:
        //     *[in]用户密码
        //
        //   nType:
        //     *[in]登录类型
        //
        // Returns:
        //     返回0, 表示成功，负数，错误
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_ClientLogin(string pSvrIP, ushort usPort, string szCompany, string szUsr, string szPwd, int nType);
        //
        // Summary:
        //     注销调度服务器登录
        //
        // Returns:
        //     返回0, 表示成功，负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_LogoutDirSvr();
        //
        // Summary:
        //     获取调度服务器
        //
        // Parameters:
        //   pSvrIP:
        //     *[out]服务器地址
        //
        //   nIPLen:
        //     *[in]IP 缓冲区
        //
        //   pPort:
        //     *[out]服务器端口
        //
        //   pSession:
        //     *[in]服务器SESSION
        //
        //   nSessionLen:
        //     *[in]SESSION缓冲区长度
        //
        // Returns:
        //     返回0, 表示成功，负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetDirSvr(System.Text.StringBuilder pSvrIP, uint nIPLen, ref ushort pPort, System.Text.StringBuilder pSession, uint nSessionLen);
        //
        // Summary:
        //     修改默认设置（如果配置退出时调用）
        //
        // Parameters:
        //   pSvrIP:
        //     *[in]服务器地址
        //
        //   usPort:
        //     *[in]服务器端口
        //
        // Returns:
        //     返回0, 表示成功，负数，错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetUserSvrInfo(string pSvrIP, ushort usPort);
        //
        // Summary:
        //     获取版本
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetSvrVersion();
        /// <summary>
        /// The user name and password go as ANSI strings, along with the server address and port.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CheckLogin(string userName, string pd, string serverIp, ushort port);
        /// <summary>
        /// Opens the app info download. The handle goes to the Reg, Start, Stop and Close AppInfo
        /// calls below.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DOWNOpenAppInfo(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownAppInfoCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DOWNRegAppInfoCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownAppInfoCB fUNDownAppInfoCB);
        //
        // Summary:
        //     开始
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DOWNStartAppInfo(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DOWNStopAppInfo(IntPtr lHandle);
        //
        // Summary:
        //     反初始化
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DOWNCloseAppInfo(IntPtr lHandle);

        //
        // Summary:
        //     获取设备列表
        //
        // Parameters:
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_GetDevList(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        //
        // Summary:
        //     获取设备列表
        //
        // Parameters:
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_GetDevListEx(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        //
        // Summary:
        //     初始化设备服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenDevDownEx(ref IntPtr lpHandle);
        //
        // Summary:
        //     utf8
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   bUtf8:
        //     *[in]是否编码
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVSetCharEx(IntPtr lHandle, bool bUtf8 = true);
        //
        // Summary:
        //     注册下载callback
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownDevCBEx:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegDevDownCBEx(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownDevCBEx fUNDownDevCBEx);
        //
        // Summary:
        //     解析使用界面传进来的设备权限字段 开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   nMgrType:
        //     *[in]用户角色权限字段
        //
        //   nDevType:
        //     *[in]设备类型字段
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartDevDownEx(IntPtr lHandle, int nMgrType, int nDevType);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopDevDownEx(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseDevDownEx(IntPtr lHandle);
        //
        // Summary:
        //     初始化用户设备服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenDevDownSubInfoEx(ref IntPtr lpHandle);
        //
        // Summary:
        //     注册下载callback
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        //   pUser:
        //     *[in]用户指针
        //
        //   funDownDevSubInfoCbEx:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegDevDownCBSubInfoEx(IntPtr lpHandle, IntPtr pUser, NetApi.FUNDownDevSubInfoCBEx funDownDevSubInfoCbEx);
        //
        // Summary:
        //     解析使用界面传进来的设备权限字段 开始下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        //   nMgrType:
        //     *[in]用户角色权限字段
        //
        //   nDevType:
        //     *[in]设备类型字段
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartDevDownSubInfoEx(IntPtr lpHandle, int nMgrType, int nDevType);
        //
        // Summary:
        //     指定设备下载,需要先调用NETCLIENT_DEVOpenDevDownSubInfoEx，再调用该函数，再调用NETCLIENT_DEVStartDevDownSubInfoEx
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        //   nDevCount:
        //     *[in]需要下载的设备数
        //
        //   devIds:
        //     *[in]需要下载的设备列表
        //
        //   nLength:
        //     *[in]设备配置字段长度
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVSetDevDownSubInfoParamEx(IntPtr lpHandle, int nDevCount, GPSDeviceIDNO_S[] devIds, int nLength);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopDevDownSubInfoEx(IntPtr lpHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseDevDowSubInfonEx(IntPtr lpHandle);

        //
        // Summary:
        //     初始化设备状态下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenDevStatusDown(ref IntPtr lpHandle);
        //
        // Summary:
        //     注册下载状态callback
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownStatusCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegDevStatusCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownStatusCB fUNDownStatusCB);
        //
        // Summary:
        //     指定设备下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pDevice:
        //     *[in]设备列表
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVSetStatusDevice(IntPtr lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        //
        // Summary:
        //     开始
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartDevStatusDown(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopDevStatusDown(IntPtr lHandle);
        //
        // Summary:
        //     关闭句柄
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseDevStatusDown(IntPtr lHandle);
        //
        // Summary:
        //     初始化布防和撤销布防服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenArmShieldDown(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置布防和撤销布防回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownArmShieldCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegArmShieldDownCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownArmShieldCB fUNDownArmShieldCB);
        //
        // Summary:
        //     开始布防和撤销布防
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartArmShieldDown(IntPtr lHandle);
        //
        // Summary:
        //     停止布防和撤销布防
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopArmShieldDown(IntPtr lHandle);
        //
        // Summary:
        //     关闭布防和撤销布防
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseArmShieldDown(IntPtr lHandle);
        //
        // Summary:
        //     设置布防 撤防
        //
        // Parameters:
        //   pAlarm:
        //     *[in]布防撤防登陆
        //
        //   nCount:
        //     *[in]个数
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetUsrAlarmShield(GPSAlarmShield_S[] pAlarm, int nCount, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);
        //
        // Summary:
        //     初始化地图服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenMapTabDown(ref IntPtr lpHandle);
        //
        // Summary:
        //     初始化地图服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenMapTabDownEx(ref IntPtr lpHandle);
        //
        // Summary:
        //     注册下载回调
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownMapTabCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegMapTabDownCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownMapTabCB fUNDownMapTabCB);
        //
        // Summary:
        //     开始
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartMapTabDown(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopMapTabDown(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseMapTabDown(IntPtr lHandle);
        //
        // Summary:
        //     初始化设备用户服务下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenUserInfoDown(ref IntPtr lpHandle);
        //
        // Summary:
        //     注册下载回调
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownUserInfoCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVRegUserInfoDownCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownUserInfoCB fUNDownUserInfoCB);
        //
        // Summary:
        //     下载配置
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   nDownConfig:
        //     *[in]1为下载渠道配置 2下载渠道功能配置
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVSetUserInfoConfigDown(IntPtr lHandle, int nDownConfig);
        //
        // Summary:
        //     开始
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStartUserInfoDown(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopUserInfoDown(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseUserInfoDown(IntPtr lHandle);

        //
        // Summary:
        //     初始化在线用户信息下载
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        //   nType:
        //     *[in]下载类型
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USROpenDownUsrList(ref IntPtr lpHandle, int nType, int nCompany = -1);
        //
        // Summary:
        //     注册回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDownUsrListCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRSetDownUsrListCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownUsrListCB fUNDownUsrListCB);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStartDownUsrList(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStopDownUsrList(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRCloseDownUsrList(IntPtr lHandle);

        //
        // Summary:
        //     初始化终端万用表数据下载（迷你终端）
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USROpenDevOliResistance(ref IntPtr lpHandle);
        //
        // Summary:
        //     注册回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDevOliResistanceCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRSetDevOliResistanceCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDevOliResistanceCB fUNDevOliResistanceCB);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStartDevOliResistance(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStopDevOliResistance(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRCloseDevOliResistance(IntPtr lHandle);

        //
        // Summary:
        //     获取设备列表（迷你终端自动计划拍照）
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USROpenDevSnapshotPlan(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDevSnapshotPlan:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRSetDevSnapshotPlanCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDevSnapshotPlan fUNDevSnapshotPlan);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStartDevSnapshotPlan(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStopDevSnapshotPlan(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRCloseDevSnapshotPlan(IntPtr lHandle);

        //
        // Summary:
        //     获取设备地理围栏
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USROpenDevFence(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDevFence:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRSetDevFence(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDevFence fUNDevFence);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStartDevFence(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStopDevFence(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRCloseDevFence(IntPtr lHandle);

        //
        // Summary:
        //     获取车辆驾驶状态
        //
        // Parameters:
        //   lpHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USROpenVehiDirveStatus(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDriverSta:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRSetVehiDirveStatus(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDriverSta fUNDriverSta);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStartVehiDirveStatus(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRStopVehiDirveStatus(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_USRCloseVehiDirveStatus(IntPtr lHandle);
        //
        // Summary:
        //     Open User Transparent Bussines
        //     获取终端数据
        // Parameters:
        //   lpHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenUserTransparent(ref IntPtr lpHandle);
        //
        // Summary:
        //     Register Recv Terminal Data CB
        //     注册回掉
        // Parameters:
        //   lHandle:
        //
        //   pUsr:
        //
        //   fUNUserTransparentCB:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegUserTransparentCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNUserTransparentCB fUNUserTransparentCB);
        //
        // Summary:
        //     设置透传数据
        //
        // Parameters:
        //   lHandle:
        //
        //   pDataBuf:
        //
        //   nDataLen:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetUserTransData(IntPtr lHandle, string pDataBuf, int nDataLen);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StartUserTransparent(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopUserTransparent(IntPtr lHandle);
        //
        // Summary:
        //     关闭下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseUserTransparent(IntPtr lHandle);

        //
        // Summary:
        //     打开终端参数下载
        //
        // Parameters:
        //   lpGetDevCfg:
        //     *[in]句柄
        //
        //   szDevIDNO:
        //     *[in]设备号
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLOpenGetDevCfg(ref IntPtr lpGetDevCfg, string szDevIDNO);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lGetDevCfg:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLSetGetDCfgMsgCB(IntPtr lGetDevCfg, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     注册数据回调
        //
        // Parameters:
        //   lGetDevCfg:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDataCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLSetGetDCfgDataCB(IntPtr lGetDevCfg, IntPtr pUsr, NetApi.FUNDataCB fUNDataCB);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lGetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLStartGetDevCfg(IntPtr lGetDevCfg);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lGetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLStopGetDevCfg(IntPtr lGetDevCfg);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lGetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLCloseGetDevCfg(IntPtr lGetDevCfg);
        //
        // Summary:
        //     打开终端参数上传
        //
        // Parameters:
        //   lpSetDevCfg:
        //     *[in]句柄
        //
        //   szDevIDNO:
        //     *[in]设备号
        //
        //   nSvrID:
        //     *[in]服务器编号
        //
        //   szFile:
        //     *[in]文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenSetDevCfg(ref IntPtr lpSetDevCfg, string szDevIDNO, int nSvrID, string szFile);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lSetDevCfg:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULSetSetDCfgMsgCB(IntPtr lSetDevCfg, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     开始上传
        //
        // Parameters:
        //   lSetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULStartSetDevCfg(IntPtr lSetDevCfg);
        //
        // Summary:
        //     停止上传
        //
        // Parameters:
        //   lSetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULStopSetDevCfg(IntPtr lSetDevCfg);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lSetDevCfg:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULCloseSetDevCfg(IntPtr lSetDevCfg);

        //
        // Summary:
        //     初始化终止监控单车
        //
        // Parameters:
        //   lpVSHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSOpenVehiStatus(ref IntPtr lpVSHandle);
        //
        // Summary:
        //     注册回调
        //
        // Parameters:
        //   lVSHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiStatusCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSSetStatusCB(IntPtr lVSHandle, IntPtr pUsr, NetApi.FUNVehiStatusCB fUNVehiStatusCB);
        //
        // Summary:
        //     设置下载设备
        //
        // Parameters:
        //   lVSHandle:
        //     *[in]句柄
        //
        //   pDevice:
        //     *[in]设备列表
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSSetStatusDevice(IntPtr lVSHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lVSHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSStartVSChan(IntPtr lVSHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lVSHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSStopVSChan(IntPtr lVSHandle);
        //
        // Summary:
        //     反初始化终止监控单车
        //
        // Parameters:
        //   lVSHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VSCloseVehiStatus(IntPtr lVSHandle);

        //
        // Summary:
        //     初始化车辆监控
        //
        // Parameters:
        //   lpVRHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VROpenVehiRun(ref IntPtr lpVRHandle);
        //
        // Summary:
        //     注册车辆监控回调函数
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiRunningCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRSetRunningCB(IntPtr lVRHandle, IntPtr pUsr, NetApi.FUNVehiRunningCB_L fUNVehiRunningCB);
        //
        // Summary:
        //     注册车辆监控外围车辆数据的回调函数
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiStateExDataCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRSetStateExDataCB(IntPtr lVRHandle, IntPtr pUsr, NetApi.FUNStateExDataCB fUNVehiStateExDataCB);
        //
        // Summary:
        //     开始车辆监控
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRStartVRChan(IntPtr lVRHandle);
        //
        // Summary:
        //     停止车辆监控
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRStopVRChan(IntPtr lVRHandle);
        //
        // Summary:
        //     新增监控设备消息
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        //   nDevID:
        //     *[in]设备ID
        //
        //   szDevIDNO:
        //     *[in]设备IDNO
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRAddDevice(IntPtr lVRHandle, int nDevID, string szDevIDNO);
        //
        // Summary:
        //     删除监控设备
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        //   nDevID:
        //     *[in]设备ID
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRDelDevice(IntPtr lVRHandle, int nDevID);
        //
        // Summary:
        //     反初始化车辆监控
        //
        // Parameters:
        //   lVRHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRCloseVehiRun(IntPtr lVRHandle);
        //
        // Summary:
        //     更新设备列表
        //
        // Parameters:
        //   lVRHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VRUpdateDeviceList(IntPtr lVRHandle);

        //
        // Summary:
        //     初始化设备报警推送
        //
        // Parameters:
        //   lpVAHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VAOpenVehiAlarm(ref IntPtr lpVAHandle);
        //
        // Summary:
        //     设置报警设备
        //
        // Parameters:
        //   lVAHandle:
        //     *[in]句柄
        //
        //   pDevice:
        //     *[in]设备列表
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VASetAlarmDevice(IntPtr lVAHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        //
        // Summary:
        //     设置报警消息函数
        //
        // Parameters:
        //   lVAHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNAlarmInfoCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VASetAlarmInfoCB(IntPtr lVAHandle, IntPtr pUsr, NetApi.FUNAlarmInfoCB fUNAlarmInfoCB);
        //
        // Summary:
        //     开始
        //
        // Parameters:
        //   lVAHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VAStartVAChan(IntPtr lVAHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lVAHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VAStopVAChan(IntPtr lVAHandle);
        //
        // Summary:
        //     反初始化设备报警推送
        //
        // Parameters:
        //   lVAHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VACloseVehiAlarm(IntPtr lVAHandle);

        //
        // Summary:
        //     初始化车辆轨迹
        //
        // Parameters:
        //   lpVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTOpenVehiTrack(ref IntPtr lpVTrackHandle);
        //
        // Summary:
        //     设置最后接收超时时间, <0取消超时检查
        //
        // Parameters:
        //   lpVTrackHandle:
        //
        //   dwMilliSeconds:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackSetLastRecvTimeout(IntPtr lpVTrackHandle, int dwMilliSeconds);
        //
        // Summary:
        //     注册消息回调函数，查看时会触发
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiTrackMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackMsgCB(IntPtr lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB);
        //
        // Summary:
        //     注册数据回调函数
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiTrackDataCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackDataCB(IntPtr lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackDataCB_L fUNVehiTrackDataCB);
        //
        // Summary:
        //     注册数据计数回调函数，只计数不返回数据
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNTrackCountCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackCountCB(IntPtr lVTrackHandle, IntPtr pUsr, NetApi.FUNTrackCountCB_L fUNTrackCountCB);
        //
        // Summary:
        //     开始查看
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   pBegTime:
        //     *[in]开始时间
        //
        //   pEndTime:
        //     *[in]结束时间
        //
        //   nType:
        //     *[in]轨迹类型
        //
        //   nDistance:
        //     *[in]距离条件
        //
        //   nParkTime:
        //     *[in]停车时间
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTStartVehiTrack(IntPtr lVTrackHandle, string szDevIDNO, IntPtr pBegTime, IntPtr pEndTime, int nType, int nDistance, int nParkTime);
        //
        // Summary:
        //     停止查看
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTStopVehiTrack(IntPtr lVTrackHandle);
        //
        // Summary:
        //     反初始化车辆轨迹
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTCloseVehiTrack(IntPtr lVTrackHandle);

        //
        // Summary:
        //     初始化车辆围栏轨迹
        //
        // Parameters:
        //   lpVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTOpenVehiTrackInFence(ref IntPtr lpVTrackHandle);
        //
        // Summary:
        //     注册消息回调函数，查看时会触发
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNVehiTrackMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackInFenceMsgCB(IntPtr lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackMsgCB fUNVehiTrackMsgCB);
        //
        // Summary:
        //     注册数据回调函数
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funVehiTrackDataCbSearch:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTSetVTrackInFenceDataCB(IntPtr lVTrackHandle, IntPtr pUsr, NetApi.FUNVehiTrackDataCB_Search funVehiTrackDataCbSearch);
        //
        // Summary:
        //     开始查看
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        //   pDevID:
        //     *[in]设备ID
        //
        //   nDevCount:
        //     *[in]设备个数
        //
        //   pBegTime:
        //     *[in]开始时间
        //
        //   pEndTime:
        //     *[in]结束时间
        //
        //   nMapType:
        //     *[in]地图类型
        //
        //   nMarkerType:
        //     *[in]标记类型
        //
        //   pJingDu:
        //     *[in]中心经度
        //
        //   pWeiDu:
        //     *[in]中心纬度
        //
        //   nRadius:
        //     *[in]半径
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTStartVehiTrackInFence(IntPtr lVTrackHandle, int[] pDevID, int nDevCount, IntPtr pBegTime, IntPtr pEndTime, int nMapType, int nMarkerType, string pJingDu, string pWeiDu, int nRadius);
        //
        // Summary:
        //     停止查看
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTStopVehiTrackInFence(IntPtr lVTrackHandle);
        //
        // Summary:
        //     反初始化车辆轨迹
        //
        // Parameters:
        //   lVTrackHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_VTCloseVehiTrackInFence(IntPtr lVTrackHandle);

        //
        // Summary:
        //     初始化透传信息
        //
        // Parameters:
        //   lpTransPortHandle:
        //     *[in]句柄
        //
        //   nStartIndex:
        //     *[in]头
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TPOpenTransPortData(ref IntPtr lpTransPortHandle, int nStartIndex, int nCount);
        //
        // Summary:
        //     注册消息回调函数
        //
        // Parameters:
        //   lTransPortHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNTransPortMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TPSetTransPortMsgCB(IntPtr lTransPortHandle, IntPtr pUsr, NetApi.FUNTransPortMsgCB fUNTransPortMsgCB);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lTransPortHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TPStopTransPort(IntPtr lTransPortHandle);
        //
        // Summary:
        //     反初始化透传信息
        //
        // Parameters:
        //   lTransPortHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_TPCloseTransPort(IntPtr lTransPortHandle);

        //
        // Summary:
        //     初始化报警查询
        //
        // Parameters:
        //   lpAlarmQueryHandle:
        //     *[in]句柄
        //
        //   nStartIndex:
        //     *[in]开始下标
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenAlarmQuery(ref IntPtr lpAlarmQueryHandle, int nStartIndex, int nCount);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lAlarmQueryHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetAlarmQueryMsgCB(IntPtr lAlarmQueryHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lAlarmQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopAlarmQuery(IntPtr lAlarmQueryHandle);
        //
        // Summary:
        //     反初始化报警查询
        //
        // Parameters:
        //   lAlarmQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseAlarmQuery(IntPtr lAlarmQueryHandle);

        //
        // Summary:
        //     初始化用户操作日志查询
        //
        // Parameters:
        //   lpUsrLogHandle:
        //     *[in]句柄
        //
        //   nStartIndex:
        //     *[in]开始下标
        //
        //   nCount:
        //     *[in]个数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenUsrLogQueryEx(ref IntPtr lpUsrLogHandle, int nStartIndex, int nCount);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lUsrLogHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetUsrLogMsgCB(IntPtr lUsrLogHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     停止查询
        //
        // Parameters:
        //   lUsrLogHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopUsrLogQuery(IntPtr lUsrLogHandle);
        //
        // Summary:
        //     反初始化用户操作日志查询
        //
        // Parameters:
        //   lUsrLogHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseUsrLogQuery(IntPtr lUsrLogHandle);

        //
        // Summary:
        //     初始化自由查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenQueryCustom(ref IntPtr lpQueryHandle);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetCustomMsgCB(IntPtr lpQueryHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     注册数据回调
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDataCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetCustomDataCB(IntPtr lpQueryHandle, IntPtr pUsr, NetApi.FUNDataCB fUNDataCB);
        //
        // Summary:
        //     注册计数回调
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNCountCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetCustomCountCB(IntPtr lpQueryHandle, IntPtr pUsr, NetApi.FUNCountCB fUNCountCB);
        //
        // Summary:
        //     开始查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   pID:
        //     *[out]ID指针
        //
        //   nCount:
        //     *[in]个数
        //
        //   nType:
        //     *[in]类型
        //
        //   szParam:
        //     *[in]条件
        //
        //   szFlg:
        //     *[in]标志
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StartCustomQuery(IntPtr lpQueryHandle, ref int pID, int nCount, int nType, string szParam, string szFlg);
        //
        // Summary:
        //     停止查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopCustomQuery(IntPtr lpQueryHandle);
        //
        // Summary:
        //     反初始化自由查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseCustomQuery(IntPtr lpQueryHandle);

        //
        // Summary:
        //     初始化下载任务查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   nStartIndex:
        //     *[in]开始下标
        //
        //   nCount:
        //     *[in]数量
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenDloadTaskQuery(ref IntPtr lpQueryHandle, int nStartIndex, int nCount);
        /// <summary>
        /// Registers the message callback for the download task query opened above. Keep the
        /// delegate referenced until NETCLIENT_CloseDloadTaskQuery.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetDloadTaskQueryMsgCB(IntPtr lpQueryHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     注册下载任务数量回调
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNDloadTaskCountCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetDloadTaskQueryCountCB(IntPtr lpQueryHandle, IntPtr pUsr, NetApi.FUNDloadTaskCountCB fUNDloadTaskCountCB);
        //
        // Summary:
        //     停止查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopDloadTaskQuery(IntPtr lpQueryHandle);
        //
        // Summary:
        //     反初始化下载任务查询
        //
        // Parameters:
        //   lpQueryHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseDloadTaskQuery(IntPtr lpQueryHandle);

        //
        // Summary:
        //     初始化文件上传
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pFile:
        //     *[in]文件
        //
        //   wszSrcFile:
        //     *[in]资源文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileW(ref IntPtr lHandle, IntPtr pFile, string wszSrcFile);

        //
        // Summary:
        //     初始化文件上传
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pFile:
        //     *[in]文件
        //
        //   szSrcFile:
        //     *[in]资源文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFile(ref IntPtr lHandle, IntPtr pFile, string szSrcFile);
        //
        // Summary:
        //     参数文件
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   szSrcFile:
        //     *[in]文件资源
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevParamFile(ref IntPtr lHandle, string szSrcFile);
        //
        // Summary:
        //     参数文件设置目标设备信息
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pszDevIDNO:
        //     *[in]目标设备
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenDevParamFileSetDevIDNO(IntPtr lHandle, string pszDevIDNO);
        //
        // Summary:
        //     初始化md5文件上传
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   szSrcFile:
        //     *[in]文件
        //
        //   nFileType:
        //     *[in]文件类型
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenFile2SvrMD5(ref IntPtr lHandle, string szSrcFile, int nFileType);
        //
        // Summary:
        //     初始化md5文件上传 Use NETCLIENT_ULSetFileInfoMD5ExW First
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenFile2SvrMD5Ex(ref IntPtr lHandle);
        //
        // Summary:
        //     初始化文件上传
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenFile2SvrJTDev(ref IntPtr lHandle);
        //
        // Summary:
        //     Set extern file info
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   wszSrcFile:
        //     *[in]文件
        //
        //   pFileInfo:
        //     *[in]文件信息
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULSetFileInfoMD5ExW(IntPtr lUploadHandle, string wszSrcFile, IntPtr pFileInfo);
        //
        // Summary:
        //     Set extern file info
        //
        // Parameters:
        //   lUploadHandle:
        //
        //   szSrcFile:
        //
        //   pFileInfo:
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULSetFileInfoJTDev(IntPtr lUploadHandle, string szSrcFile, IntPtr pFileInfo);
        //
        // Summary:
        //     Set extern file info
        //
        // Parameters:
        //   lUploadHandle:
        //
        //   szSrcFile:
        //
        //   pFileInfo:
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULSetFileInfoJTDevW(IntPtr lUploadHandle, string szSrcFile, IntPtr pFileInfo);
        //
        // Summary:
        //     注册回调函数
        //
        // Parameters:
        //   lUploadHandle:
        //
        //   pUsr:
        //
        //   FUNMsgCB:
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULSetUploadMsgCB(IntPtr lUploadHandle, IntPtr pUsr, NetApi.FUNMsgCB FUNMsgCB);
        //
        // Summary:
        //     开始上传
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULStartUpload(IntPtr lUploadHandle);
        //
        // Summary:
        //     停止上传
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULStopUpload(IntPtr lUploadHandle);
        // Summary:
        //     获取目标文件
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   lpSvrID:
        //     *[out]服务器编号
        //
        //   pDestFile:
        //     *[out]目标文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULGetDestFileName(IntPtr lUploadHandle, ref int lpSvrID, IntPtr pDestFile);
        //
        // Summary:
        //     获取文件编号
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   lpFileID:
        //     *[out]目标文件编号
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULGetDestFileID(IntPtr lUploadHandle, ref int lpFileID);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULCloseUpload(IntPtr lUploadHandle);
        //
        // Summary:
        //     Set DevIDNO
        //
        // Parameters:
        //   lUploadHandle:
        //
        //   pDevIDNO:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULSetDevIDNO(IntPtr lUploadHandle, string pDevIDNO);
        //
        // Summary:
        //     获取设备升级文件信息
        //
        // Parameters:
        //   wszFile:
        //     *[in]文件
        //
        //   pFileInfo:
        //     *[in]文件信息
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_GetDevUpgradeFileInfoExW(string wszFile, ref GPSDEVUpgradeFileEx_S pFileInfo);
        //
        // Summary:
        //     获取设备升级文件信息
        //
        // Parameters:
        //   szFile:
        //     *[in]文件
        //
        //   pFileInfo:
        //     *[in]文件信息
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_GetDevUpgradeFileInfoEx(string szFile, ref GPSDEVUpgradeFileEx_S pFileInfo);
        //
        // Summary:
        //     初始化升级
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pFile:
        //     *[in]文件
        //
        //   wszSrcFile:
        //     *[in]源文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileExW(ref IntPtr lHandle, IntPtr pFile, string wszSrcFile);
        //
        // Summary:
        //     初始化升级
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pFile:
        //     *[in]文件
        //
        //   szSrcFile:
        //     *[in]源文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileEx(ref IntPtr lHandle, IntPtr pFile, string szSrcFile);
        //
        // Summary:
        //     初始化设备升级
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   szDevIDNO:
        //     *[in]设备号
        //
        //   pFile:
        //     *[in]文件
        //
        //   nSvrID:
        //     *[in]服务器编号
        //
        //   szUpFile:
        //     *[in]升级文件
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUOpenDevUpgradeEx(ref IntPtr lHandle, string szDevIDNO, IntPtr pFile, int nSvrID, string szUpFile);
        /// <summary>
        /// Takes the same arguments as NETCLIENT_DUOpenDevUpgradeEx above. lHandle receives the
        /// handle used by the DU Set, Start, Stop and Close calls.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUOpenDevUpgrade(ref IntPtr lHandle, string szDevIDNO, IntPtr pFile, int nSvrID, string szUpFile);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUSetDevUpMsgCB(IntPtr lUploadHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     开始升级
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUStartDevUpgrade(IntPtr lUploadHandle);
        //
        // Summary:
        //     结束升级
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUStopDevUgprade(IntPtr lUploadHandle);
        //
        // Summary:
        //     反初始化设备升级
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUCloseDevUpgrade(IntPtr lUploadHandle);
        //
        // Summary:
        //     初始化文件上传到设备存储卡
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   szDevIDNO:
        //     *[in]终端ID
        //
        //   nFileType:
        //     *[in]文件类型
        //
        //   cReserve:
        //     *[in]预留填NULL
        //
        //   nSvrID:
        //     *[in]磁盘分区
        //
        //   szSvrFile:
        //     *[in]文件名
        //
        // Returns:
        //     打开失败返回负数，须调用关闭句柄;其它值，成功，打开成功后需要调用关闭句柄
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUOpenDevUploadFile(ref IntPtr lHandle, string szDevIDNO, int nFileType, string cReserve, int nSvrID, string szSvrFile);
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUSetDevUploadFileMsgCB(IntPtr lUploadHandle, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB);
        //
        // Summary:
        //     开始上传
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUStartDevUploadFile(IntPtr lUploadHandle);
        //
        // Summary:
        //     停止上传
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUStopDevUploadFile(IntPtr lUploadHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DUCloseDevUploadFile(IntPtr lUploadHandle);

        //
        // Summary:
        //     打开终端当前IP
        //
        // Parameters:
        //   lpHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVOpenGetDevIP(ref IntPtr lpHandle);
        //
        // Summary:
        //     收到终端当前IP
        //
        // Parameters:
        //   lHandle:
        //
        //   pUsr:
        //
        //   fUNGetDevIPCB:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVSetGetDevIPCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNGetDevIPCB fUNGetDevIPCB);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVStopGetDevIPt(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DEVCloseGetDevIP(IntPtr lHandle);

        //
        // Summary:
        //      初始化终端可下载文件信息
        //
        // Parameters:
        //   lpHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLOpenGetFileInfo(ref IntPtr lpHandle);
        //
        // Summary:
        //     参数设置
        //      nProtocol,nFactoryType,nDevType,nDevSubType兼容老终端可以不设置
        // Parameters:
        //   lHandle:
        //   nFileType:
        //   nProtocol:
        //   nFactoryType:
        //   nDevType:
        //   nDevSubType:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLSetGetFileInfo(IntPtr lHandle, int nFileType, int nProtocol = 0, int nFactoryType = 0, int nDevType = 0, int nDevSubType = 0);
        //
        // Summary:
        //     设置查询信息
        //
        // Parameters:
        //   lHandle:
        //
        //   szVesion:
        //
        //   tmBeg:
        //
        //   tmEnd:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLSetQueryInfo(IntPtr lHandle, string szVesion, IntPtr tmBeg, IntPtr tmEnd);
        //
        // Summary:
        //     注册回调函数
        //
        // Parameters:
        //   lHandle:
        //   pUsr:
        //   pfn:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLSetGetFileInfoCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownDataCB pfn);
        //
        // Summary:
        //     获取离线可下载文件信息
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLStartGetOflFileInfo(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLStopGetFileInfo(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLCloseGetFileInfo(IntPtr lHandle);

        //
        // Summary:
        //     初始化终端离线文件下载任务获取
        //
        // Parameters:
        //   lpHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLOpenGetDevOflTask(ref IntPtr lpHandle);
        //
        // Summary:
        //     设置获取设备下载任务的信息
        //
        // Parameters:
        //   lHandle:
        //   szDevIDNO:
        //   nFileType:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLSetGetDevTaskInfo(IntPtr lHandle, string szDevIDNO, int nFileType = 0);
        //
        // Summary:
        //     注册回调函数
        //
        // Parameters:
        //   lHandle:
        //   pUsr:
        //   pfn:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLSetGetDevTaskCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownDataCB pfn);
        //
        // Summary:
        //     获取任务信息
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLStartGetDevTask(IntPtr lHandle);
        //
        // Summary:
        //     停止
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLStopGetDevTask(IntPtr lHandle);
        //
        // Summary:
        //     关闭
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OFLCloseGetDevTask(IntPtr lHandle);

        // Summary:
        //     启用出租车业务处理
        //
        // Parameters:
        //   lUploadHandle:
        //     *[in]句柄
        //
        //   bEnable:
        //     *[in]是否启用
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_EnableTaxiProc(IntPtr lUploadHandle, bool bEnable);
        // Summary:
        //     开始服务
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCStartWork();
        //
        // Summary:
        //     停止服务
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCStopWork();
        //
        // Summary:
        //     注册消息回调
        //
        // Parameters:
        //   pUsr:
        //
        //   funmcMsgCb:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCRegMsgCB(IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb);
        //
        // Summary:
        //     释放消息对象
        //
        // Parameters:
        //   pMsg:
        //     *[in]消息
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCReleaseMsg(IntPtr pMsg);
        //
        // Summary:
        //     通用模块释放句柄
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCReleaseHandle(IntPtr lHandle);
        //
        // Summary:
        //     发送短消息
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nSMSType:
        //     *[in]短消息命令
        //
        //   szPhoneNO:
        //     *[in]手机号码
        //
        //   szText:
        //     *[in]短消息内容
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendSMS(string szDevIDNO, int nSMSType, string szPhoneNO, string szText);
        //
        // Summary:
        //     发送短消息
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nSMSType:
        //     *[in]短消息命令
        //
        //   szPhoneNO:
        //     *[in]手机号码
        //
        //   szText:
        //     *[in]短消息内容
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendSMSEx(string szDevIDNO, int nSMSType, string szPhoneNO, string szText);
        //
        // Summary:
        //     发送文本
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   szText:
        //     *[in]短消息内容
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendText(string szDevIDNO, string szText, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB);
        //
        // Summary:
        //     发送文本
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   szText:
        //     *[in]短消息内容
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调函数
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSendTextEx(string szDevIDNO, string szText, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb);
        //
        // Summary:
        //     读取设备状态
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]要读取的设备列表
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调函数
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCReadDevStatus(string szDevIDNO, IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// The old and new passwords go as ANSI strings. lpHandle receives a handle for the
        /// request, and the callback must stay alive until it replies.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCChangeUsrPwd(string szOld, string szNew, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置设备定时上传
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   bStart:
        //     *[in]开始
        //
        //   nDistance:
        //     *[in]距离
        //
        //   nTime:
        //     *[in]时间
        //
        //   nType:
        //     *[in]类型
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetGpsInterval(string szDevIDNO, bool bStart, int nDistance, int nTime, int nType);
        //
        // Summary:
        //     验证控制权限
        //
        // Parameters:
        //   szUsr:
        //     *[in]控制者
        //
        //   szPwd:
        //     *[in]控制密码
        //
        // Returns:
        //     返回0, 表示成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCCheckCtrlUsr(string szUsr, string szPwd);
        //
        // Summary:
        //     读取参数
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nChannel:
        //     *[in]通道
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Ansi)]
        public static extern int NETCLIENT_MCReadMotionParam(string szDevIDNO, int nChannel, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置参数
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nChannel:
        //     *[in]通道
        //
        //   pMotion:
        //     *[in]参数
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CharSet = CharSet.Ansi)]
        public static extern int NETCLIENT_MCSetMotionParam(string szDevIDNO, int nChannel, IntPtr pMotion, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);
        //
        // Summary:
        //     增加地图兴趣点
        //
        // Parameters:
        //   pMarkerInfo:
        //     *[in]Mark结构
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   callback:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCAddMapMarker(IntPtr pMarkerInfo, IntPtr pUsr, NetApi.FUNMCMsgCB_L callback, ref IntPtr lpHandle);
        //
        // Summary:
        //     增加兴趣点（支持批量）
        //
        // Parameters:
        //   pMarkerInfo:
        //     *[in]Mark结构/byte数组， 新增标注返回GPS_TASK_RESPONSE_S
        //
        //   markerCount:
        //     *[in]兴趣点数量
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   callback:
        //     *[in]回调, nType=0返回GPS_TASK_RESPONSE_S,nType大于0，表示进度(pData表示当前已经下载的数量大小,nLen表示总大小)，nType等于-1表示完成(pData无意义，大小为0)，nType小于0表示失败(pData表示错误码，大小为4)
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CMDAddMapMarkers(IntPtr pMarkerInfo, int markerCount, IntPtr pUsr, NetApi.FUNDownDataCB callback, ref IntPtr lpHandle);
        //
        // Summary:
        //     删除兴趣点
        //
        // Parameters:
        //   nMarkerID:
        //     *[in]兴趣点ID
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   callback:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCDelMapMarker(uint nMarkerID, IntPtr pUsr, NetApi.FUNMCMsgCB_L callback, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置地图配置信息
        //
        // Parameters:
        //   pUserMapConfig:
        //     *[in]地图配置信息
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetUsrMapConfig(IntPtr pUserMapConfig, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB, ref IntPtr lpHandle);
        //
        // Summary:
        //     透传数据
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nType:
        //     *[in]类型
        //
        //   pData:
        //     *[in]透传数据
        //
        //   nLength:
        //     *[in]数据长度
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   fUNMCMsgCB:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCTransparentPortData(string szDevIDNO, int nType, string pData, int nLength, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB, ref IntPtr lpHandle);
        //
        // Summary:
        //     获取视频参数
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nChannel:
        //     *[in]通道
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCGetVideoColor(string szDevIDNO, int nChannel, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);
        //
        // Summary:
        //     设置视频参数
        //
        // Parameters:
        //   szDevIDNO:
        //     *[in]设备ID
        //
        //   nChannel:
        //     *[in]通道
        //
        //   pColor:
        //     *[in]参数值
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funmcMsgCb:
        //     *[in]回调
        //
        //   lpHandle:
        //     *[out]句柄指针
        //
        // Returns:
        //     负数，错误 大于或等于0，成功
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MCSetVideoColor(string szDevIDNO, int nChannel, IntPtr pColor, IntPtr pUsr, NetApi.FUNMCMsgCB funmcMsgCb, ref IntPtr lpHandle);

        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //
        //   pUsr:
        //
        //   fUNHttpCmdCB:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MNSetNormalCmdCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNHttpCmdCB fUNHttpCmdCB);
        /// <summary>
        /// Start only after NETCLIENT_MNSetNormalCmdCB, or the HTTP reply has no receiver. Per the
        /// open call's comment, a non-negative open result means the handle must be closed.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MNStartNormalCmd(IntPtr lHandle);
        /// <summary>
        /// Stop comes before Close.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MNStopNormalCmd(IntPtr lHandle);
        /// <summary>
        /// Releases the handle from NETCLIENT_MNOpenNormalCmd. This is needed only when that open
        /// returned zero or more.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_MNCloseNormalCmd(IntPtr lHandle);

        //
        // Summary:
        //     语音解码接口
        //
        // Parameters:
        //   pszSourceFile:
        //
        //   pszTargetWavFile:
        //
        //   nSkipHeadLen:
        [DllImport("libAudioDecoder.dll", CharSet = CharSet.Unicode)]
        public static extern int AUDIODECODER_DecoderFile(System.Text.StringBuilder pszSourceFile, System.Text.StringBuilder pszTargetWavFile, int nSkipHeadLen);
        //
        // Summary:
        //     解码多次打包的单个录音文件
        //
        // Parameters:
        //   pszSourceFile:
        //
        //   pszTargetWavFile:
        //
        //   nSkipHeadLen:
        [DllImport("libAudioDecoder.dll", CharSet = CharSet.Unicode)]
        public static extern int AUDIODECODER_DecoderSingleRecFile(string pszSourceFile, string pszTargetWavFile, int nSkipHeadLen);

        //
        // Summary:
        //     json 格式订阅回执, 单向订阅
        //
        // Parameters:
        //   lpHandle:
        //     *[out]句柄
        //
        //   nMainMsgType:
        //     *[in]主报文类型
        //
        //   nSubMsgReqType:
        //     *[in]子请求报文类型
        //
        //   nSubMsgRespType:
        //     *[in]子回执报文类型
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonOpenDown(ref IntPtr lpHandle, int nMainMsgType, int nSubMsgReqType, int nSubMsgRespType);
        //
        // Summary:
        //     设置回调
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funDownStatusCb:
        //     *[in]设备回调
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonRegDownCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownStatusCB funDownStatusCb);
        //
        // Summary:
        //     设置回调
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funDownJsonCb:
        //     *[in]设备回调
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonRegDownExCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDownJsonCB funDownJsonCb);
        //
        // Summary:
        //     设置需要下载的设备Id
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pDevice:
        //     *[in]设备Id信息
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonSetDownDevices(IntPtr lHandle, GPSDeviceIDNO_S[] pDevice);
        //
        // Summary:
        //     设置下载请求报文
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   strJsonReq:
        //     *[in]json 请求报文
        //
        //   nLength:
        //     *[in]长度
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonSetDownReq(IntPtr lHandle, string strJsonReq, int nLength);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonStartDown(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonStopDown(IntPtr lHandle);
        //
        // Summary:
        //     关闭句柄
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonCloseDown(IntPtr lHandle);

        //
        // Summary:
        //     初始化终端离线文件下载任务状态
        //
        // Parameters:
        //   lHandle:
        //     *[out]句柄
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_OpenDevOflTaskStatus(ref IntPtr lHandle);
        //
        // Summary:
        //     设置时间
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   tmBeg:
        //     *[in]开始时间
        //
        //   tmEnd:
        //     *[in]结束时间
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_SetDevOflTaskStatusQueryInfo(IntPtr lHandle, IntPtr tmBeg, IntPtr tmEnd);
        //
        // Summary:
        //     设置回调函数
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        //   pUsr:
        //     *[in]用户指针
        //
        //   funUserTran:
        //     *[in]回调
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_RegDevOflTaskStatusExCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNUserTransparentCB funUserTran);
        //
        // Summary:
        //     开始下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StartDevOflTaskStatus(IntPtr lHandle);
        //
        // Summary:
        //     停止下载
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_StopDevOflTaskStatus(IntPtr lHandle);
        //
        // Summary:
        //     关闭句柄
        //
        // Parameters:
        //   lHandle:
        //     *[in]句柄
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_CloseDevOflTaskStatus(IntPtr lHandle);

        //
        // Summary:
        //     压缩数据
        //
        // Parameters:
        //   dest:
        //     *[in]目标
        //
        //   destLen:
        //     *[in]目标大小
        //
        //   source:
        //     *[in]源
        //
        //   sourceLen:
        //     *[in]源大小
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ZipCompress(IntPtr dest, ref int destLen, IntPtr source, int sourceLen);
        //
        // Summary:
        //     解压数据
        //
        // Parameters:
        //   dest:
        //     *[in]目标
        //
        //   destLen:
        //     *[in]目标大小
        //
        //   source:
        //     *[in]源
        //
        //   sourceLen:
        //     *[in]源大小
        //
        // Returns:
        //     负数 错误
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_ZipUncompress(IntPtr dest, ref int destLen, IntPtr source, int sourceLen);

        //
        // Summary:
        //     从设备下载文件
        //
        // Parameters:
        //   lpHandle:
        //
        //   szDevIDNO:
        //
        //   nFileType:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLOpenDevDownloadFile(ref IntPtr lpHandle, string szDevIDNO, int nFileType);
        /// <summary>
        /// Registers the message callback for the file download opened above. Keep it referenced
        /// until Close.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLSetDevDownloadFileMsgCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNMsgCB funMsgCB);
        /// <summary>
        /// Data arrives as pBuf, nLen and nPos. Copy nLen bytes from pBuf at offset nPos in the
        /// output before returning.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLSetDevDownloadFileDataCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNDataCB funDataCB);
        /// <summary>
        /// Register both callbacks first so no data or message is lost.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLStartDevDownloadFile(IntPtr lHandle);
        /// <summary>
        /// Stop comes before Close.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLStopDevDownloadFile(IntPtr lHandle);
        /// <summary>
        /// After this call the handle and the registered delegates may be released.
        /// </summary>
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_DLCloseDevDownloadFile(IntPtr lHandle);

        //
        // Summary:
        //     开启订阅服务(Json)
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonOpenSubscribe(ref IntPtr lHandle);

        // Summary:
        //     开启订阅服务(Json)
        //
        // Parameters:
        //   lHandle:
        //
        //   subType:
        // 0  无订阅
        // 1  实时视频流、实时音频流、回放视频流、回放音频流
        // 2 实时视频流
        // 3 回放视频流
        // 4 实时音视频流
        // 5 回放音视频流
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonOpenSubscribeEx(ref IntPtr lHandle, int subType);
        //
        // Summary:
        //     注册订阅回调
        //
        // Parameters:
        //   lHandle:
        //   pUsr:
        //   funJsonCb:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonRegSubscribeCB(IntPtr lHandle, IntPtr pUsr, NetApi.FUNJsonCB funJsonCb);
        //
        // Summary:
        //     设置订阅设备列表
        //
        // Parameters:
        //   lHandle:
        //   pDevice:
        //   nCount:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonSetSubscribeDevices(IntPtr lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);
        //
        // Summary:
        //  添加订阅设备
        //
        // Parameters:
        //   lHandle:
        //   pDevice:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonAddSubscribeDevice(IntPtr lHandle, GPSDeviceIDNO_S[] pDevice);
        //
        // Summary:
        //     删除订阅设备
        //
        // Parameters:
        //   lHandle:
        //   pDevice:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonRemoveSubscribeDevice(IntPtr lHandle, GPSDeviceIDNO_S[] pDevice);
        //
        // Summary:
        //  更新订阅设备ID列表
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonUpdateSubscribeDeviceList(IntPtr lHandle);
        //
        // Summary:
        //     启动订阅
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonStartSubscribe(IntPtr lHandle);
        //
        // Summary:
        //     停止订阅
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonStopSubscribe(IntPtr lHandle);
        //
        // Summary:
        //    关闭订阅
        //
        // Parameters:
        //   lHandle:
        [DllImport("libnetclient.dll")]
        public static extern int NETCLIENT_JsonCloseSubscribe(IntPtr lHandle);

        //
        // Summary:
        //     消息回调
        //
        // Parameters:
        //   nMsg:
        //
        //   nParam:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMsgCB(int nMsg, int nParam, IntPtr pUsr);

        //
        // Summary:
        //     登陆回调函数
        //
        // Parameters:
        //   nMsg:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNLoginMsgCB(int nMsg, IntPtr pUsr);

        // Summary:
        //     登陆回调函数
        //
        // Parameters:
        //   nMsg:
        //
        //   pData:
        //     *[in]登录返回数据内容
        //
        //   len:
        //     *[in]数据内容的大小
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNLoginMsgCBEx(int nMsg, IntPtr pData, int len, IntPtr pUsr);

        //
        // Summary:
        //     登陆回调函数
        //
        // Parameters:
        //   nMsg:
        //
        //   nClientId:
        //     *[in]客户ID
        //
        //   nAid:
        //     *[in]客户关联ID
        //
        //   isAdmin:
        //     *[in]是否是超级管理员 1 管理员 0 非管理员
        //
        //   account:
        //     *[in]账号名称
        //
        //   len:
        //     *[in]数据长度
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNNewLoginMsgCB(int nMsg, int nClientId, int nAid, int isAdmin, IntPtr account, int len, IntPtr pUsr);
        

        //
        // Summary:
        //     设备改变回调函数
        //
        // Parameters:
        //   nReserve:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDeviceChangeCB(int nReserve, IntPtr pUsr);

        //
        // Summary:
        //     计数回调
        //
        // Parameters:
        //   nCount:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNCountCB(int nCount, IntPtr pUsr);

        //
        // Summary:
        //     下载数据回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownDataCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载应用数据
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownAppInfoCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        // 下载设备回调
        //   回调函数下载的设备数据
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownDevCBEx(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载设备子信息回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownDevSubInfoCBEx(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载设备状态回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownStatusCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载布撤防回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownArmShieldCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载地图数据回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownMapTabCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载用户数据回调
        //
        // Parameters:
        //   nType:
        //
        //   nSubType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownUserInfoCB(int nType, int nSubType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     下载用户数据回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownUsrListCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     终端主动上传数据回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDevOliResistanceCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     终端自动抓拍计划数据回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDevSnapshotPlan(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     终端地理围栏状态回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDevFence(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     车辆驾驶状态回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDriverSta(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     透传回调
        //
        // Parameters:
        //   nType:
        //
        //   pDataBuf:
        //     *[in]数据
        //
        //   nDataLen:
        //     *[in]数据长度
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNUserTransparentCB(int nType, IntPtr pDataBuf, int nDataLen, IntPtr pUsr);

        //
        // Summary:
        //     状态信息监控回调
        //
        // Parameters:
        //   pVehiStateExData:
        //
        //   pUsr:
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNStateExDataCB(IntPtr pVehiStateExData, IntPtr pUsr);

        //
        // Summary:
        //     状态改变监控回调
        //
        // Parameters:
        //   pVehiRun:
        //     *[in]状态
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiRunningCB(GPSVehicleState_S pVehiRun, IntPtr pUsr);

        /// <summary>
        /// Pointer form of FUNVehiRunningCB, used by NETCLIENT_VRSetRunningCB. Read the state with
        /// Marshal.PtrToStructure inside the callback instead of relying on a by-value struct copy.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiRunningCB_L(IntPtr pVehiRun, IntPtr pUsr);


        //
        // Summary:
        //     获取设备回调
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNGetDevIPCB(int nType, IntPtr pData, IntPtr pUsr);

        //
        // Summary:
        //     透传消息回调
        //
        // Parameters:
        //   nMsg:
        //
        //   nParam:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNTransPortMsgCB(int nMsg, int nParam, IntPtr pUsr);

        //
        // Summary:
        //     状态改变监控回调
        //
        // Parameters:
        //   pVehiRun:
        //     *[in]状态
        //
        //   pOnline:
        //     *[in]在线状态
        //
        //   nCount:
        //     *[in]个数
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiStatusCB(IntPtr pVehiRun, IntPtr pOnline, int nCount, IntPtr pUsr);

        //
        // Summary:
        //     报警信息回调
        //
        // Parameters:
        //   pAlarm:
        //     *[in]报警数据
        //
        //   nLength:
        //     *[in]数据长度
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNAlarmInfoCB(IntPtr pAlarm, int nLength, IntPtr pUsr);

        //
        // Summary:
        //     回放轨迹消息回调
        //
        // Parameters:
        //   nMsg:
        //
        //   nParam:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiTrackMsgCB(int nMsg, int nParam, IntPtr pUsr);

        //
        // Summary:
        //     轨迹数据回调
        //
        // Parameters:
        //   pVehiTrack:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        public delegate void FUNVehiTrackDataCB(ref GPSVehicleTrack_S pVehiTrack, IntPtr pUsr);

        //
        // Summary:
        //     数据回调
        //
        // Parameters:
        //   pVehiTrack:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiTrackDataCB_L(IntPtr pVehiTrack, IntPtr pUsr);

        //
        // Summary:
        //     数据回调
        //
        // Parameters:
        //   pTrackInFenceInfo:
        //     *[in]数据
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiTrackDataCB_Search(IntPtr pTrackInFenceInfo, IntPtr pUsr);

        //
        // Summary:
        //     计数回调
        //
        // Parameters:
        //   pTrackCount:
        //     *[in]计数
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNTrackCountCB_L(IntPtr pTrackCount, IntPtr pUsr);

        //
        // Summary:
        //     计数回调
        //
        // Parameters:
        //   pTrackCount:
        //     *[in]计数
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNTrackCountCB(ref GPSTrackCount_S pTrackCount, IntPtr pUsr);

        //
        // Summary:
        //     计数回调
        //
        // Parameters:
        //   pTrackDevCount:
        //     *[in]计数
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNTrackDevCountCB(GPSTrackDevCount_S pTrackDevCount, IntPtr pUsr);

        //
        // Summary:
        //     下载任务计数回调
        //
        // Parameters:
        //   nCount:
        //     *[in]计数
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDloadTaskCountCB(int nCount, IntPtr pUsr);

        //
        // Summary:
        //     下载Json数据
        //
        // Parameters:
        //   nType:
        //
        //   pData:
        //     *[in]数据
        //
        //   nDataLen:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDownJsonCB(int nType, IntPtr pData, int nDataLen, IntPtr pUsr);

        //
        // Summary:
        //     下载数据回调
        //
        // Parameters:
        //   pBuf:
        //
        //   nLen:
        //
        //   nPos:
        //
        //   pUsr:
        //     *[in]用户指针
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDataCB(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr);

        //
        // Summary:
        //     HTTP命令回调
        //
        // Parameters:
        //   nMsg:
        //
        //   szContent:
        //     *[in]内容
        //
        //   pUsr:
        //     *[in]用户指针
        public delegate void FUNHttpCmdCB(int nMsg, string szContent, IntPtr pUsr);

        //
        // Summary:
        //     订阅Json数据回调
        //
        // Parameters:
        //   pData:
        //     *[in]数据
        //
        //   nJsonLen:
        //     *[in]数据长度
        //
        //   pUsr:
        //     *[in]用户指针
        public delegate void FUNJsonCB(IntPtr pData, int nJsonLen, IntPtr pUsr);

        /// <summary>
        /// Takes a message pointer and the user pointer, and is used by the StdCall imports. Read
        /// pMsg during the callback, since nothing here shows it staying valid afterwards.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB_L(IntPtr pMsg, IntPtr pUsr);

        /// <summary>
        /// Same shape as FUNMCMsgCB_L. The two are separate delegate types, so an instance of one
        /// cannot be passed where the other is declared.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB(
    IntPtr pMsg, // [In] 指向消息本身的指针
    IntPtr pUsr // [In] 用户自定义数据指针
);

        /// <summary>
        /// The three ref ints are pointers supplied by native code. Read them inside the callback,
        /// because they are not copies that stay valid afterwards.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB_LNew(int nFileID, ref int nCurrent, ref int nTotalLen, ref int nState);

        /// <summary>
        /// pszDevIDNO is marshalled from a native ANSI string into a new managed string for each
        /// call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FnDownloadProgress(string pszDevIDNO, int nFileID, int nFileType, int nCurrent, int nTotalLen, int nState);

        /// <summary>
        /// nFileID is a uint here, while other callbacks use int file IDs. Casting between them
        /// changes values of 2^31 and above.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FnOnFileReady(string szDevIDNO, string pszFileName, uint nFileID, int nState);

        /// <summary>
        /// Upgrade file types on the server that the AI module version query tells apart: the
        /// main program (2) and the AI module (200).
        /// </summary>
        public enum FileType
        {
            MainModule = 2,
            AiModule = 200
        }

        /// <summary>
        /// nMsg of the message callback of an online device configuration upload.
        /// </summary>
        public enum EmNET_ULSetDevCfgMSG
        {
            ON_UL_SET_DC_FAIURE = 1,
            ON_UL_SET_DC_FINISH = 2,
            ON_UL_SET_DC_PROGRESS = 3
        }
    }
}
