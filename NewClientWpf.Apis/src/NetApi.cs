using NewClientWpf.Data;
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace NewClientWpf.Apis
{
    /// <summary>
    /// Holds no instance members: every member is a static extern, a nested delegate, struct or
    /// enum, or a constant. Any state, such as open handles or registered callbacks, is therefore
    /// kept by the native library and by whatever managed fields the callers use to hold handle
    /// values and delegate instances.
    /// </summary>
    public class NetApi
    {
        /// <summary>
        /// The native side writes the menus as ANSI text into the two buffers. The length
        /// arguments tell it how much room it may write into.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetRole")]
        public static extern int NETCLIENT_GetRole(StringBuilder szMids, int lenMids, StringBuilder szBids, int lenBids);

        /// <summary>
        /// Callback type for NETCLIENT_DEVDeviceChangeCB. It carries no UnmanagedFunctionPointer
        /// attribute, so it uses the default Winapi convention, the same as the delegates
        /// explicitly marked StdCall below when running on Windows.
        /// </summary>
        public delegate void FUNDeviceChangeCB(int nReserve, IntPtr pUsr);

        /// <summary>
        /// Registers a device-change callback with no handle: pUsr and the delegate are passed
        /// directly. The delegate instance must be kept in a managed field for as long as it stays
        /// registered.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVDeviceChangeCB")]
        public static extern int NETCLIENT_DEVDeviceChangeCB(IntPtr pUsr, FUNDeviceChangeCB fUNDeviceChangeCB);
        /// <summary>
        /// Only szDevIDNO goes through the custom marshaler. szUsr and szPwd use default string
        /// marshaling, which for a DllImport without a CharSet is ANSI in the system code page, so
        /// characters outside that code page in the user name or password may be replaced during
        /// conversion.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendCtrl")]
        public static extern int NETCLIENT_MCSendCtrl([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO,
                                                      int nCtrlType, string szUsr, string szPwd);
        /// <summary>
        /// The int return and the handle written through lpHandle are the immediate results. The
        /// snapshot outcome reaches fUNMCMsgCB as a raw pMsg pointer, which the callback reads with
        /// Marshal methods.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCGetLastestSnapshot")]
        public static extern int NETCLIENT_MCGetLastestSnapshot([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO,
                                                                int nChn, IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB, ref int lpHandle);
        /// <summary>
        /// The marshaler sizes the native buffer from the StringBuilder's Capacity, so construct
        /// szEncrypt with a capacity of at least nEncryLen; otherwise the native side is told it
        /// has more room than exists. szPwd is converted as ANSI.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_Md5Encrypt")]
        public static extern int NETCLIENT_Md5Encrypt(string szPwd, StringBuilder szEncrypt, int nEncryLen);
        /// <summary>
        /// Unlike NETCLIENT_GetRole, the buffer is a raw IntPtr, so the marshaler does no
        /// conversion or cleanup. The caller allocates at least nSessLen bytes of unmanaged memory,
        /// decodes the bytes after the call and frees the block itself.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetSession")]
        public static extern int NETCLIENT_GetSession(IntPtr szSession, int nSessLen);

        /// <summary>
        /// usPort is UInt16, matching an unsigned 16-bit native value, so ports 0 to 65535 pass
        /// unchanged. szServer is ANSI, while the device ID goes through the custom marshaler.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CheckOnline")]
        public static extern int NETCLIENT_CheckOnline([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szServer, UInt16 usPort);

        /// <summary>
        /// The value the native side produces comes back through lpFreePresetNO, passed as a
        /// pointer to the caller's int. It is separate from the int return, so check the return
        /// before trusting lpFreePresetNO.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_FreePresetGet")]
        public static extern int NETCLIENT_FreePresetGet([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO,
                                                          int nChn, string szServer, UInt16 usPort, ref int lpFreePresetNO);

        /// <summary>
        /// The handle comes first here, ahead of the device ID, unlike the MC calls that end with
        /// lpHandle. NETCLIENT_MNSetNormalCmdCB, NETCLIENT_MNStartNormalCmd,
        /// NETCLIENT_MNStopNormalCmd and NETCLIENT_MNCloseNormalCmd further down take the same int
        /// handle by value.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MNOpenNormalCmd")]
        public static extern int NETCLIENT_MNOpenNormalCmd(ref int lpHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO,
                                                            string szParam, string szContent);

        /// <summary>
        /// nCommand, nSpeed and nParam go as plain ints whose meaning is fixed on the native side.
        /// The reply arrives through funmcMsgCb, and this call has no lpHandle parameter.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendPtz")]
        public static extern int NETCLIENT_MCSendPtz([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nChn,
                                                      int nCommand, int nSpeed, int nParam, IntPtr pUsr, FUNMCMsgCB funmcMsgCb);
        /// <summary>
        /// pLine points to unmanaged memory that the caller fills, for example with
        /// Marshal.StructureToPtr, and keeps allocated at least until the call returns. The outcome
        /// is delivered to pfnDownData as an nType, a data pointer and pUsr, and lpHandle receives
        /// a handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CMDAddMapLine")]
        public static extern int NETCLIENT_CMDAddMapLine(IntPtr pLine, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);
 
        /// <summary>
        /// pDevTask is a caller-owned unmanaged block, like pLine above. Results are delivered to
        /// pfnDownData, and a handle is written through lpHandle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetDevOflTask")]
        public static extern int NETCLIENT_MCSetDevOflTask(IntPtr pDevTask, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// The device array is marshaled as a pointer to its first element, and nDevCount tells the
        /// native side how many entries to read, so it must not exceed pDevice.Length. Without an
        /// [Out] attribute, changes the native side makes to the entries are not guaranteed to
        /// reach the managed array, unlike the [In, Out] declarations further down.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetMulDevOflTask")]
        public static extern int NETCLIENT_MCSetMulDevOflTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// Same as NETCLIENT_MCSetMulDevOflTask except for one extra int, cLevel, placed before
        /// pUsr. Every later positional argument therefore shifts by one compared with the call
        /// above.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetMulDevOflTaskAndLevel")]
        public static extern int NETCLIENT_MCSetMulDevOflTaskAndLevel(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, int cLevel, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// As with the set calls, nDevCount bounds how many of pDevice's entries are read. No file
        /// ID or file type is passed for a delete.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelDevOflTask")]
        public static extern int NETCLIENT_MCDelDevOflTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// All IDs travel in one ANSI string, for this call and for NETCLIENT_MCDelDevOflByTaskIDs
        /// below. How the IDs are separated inside the string is decided by the native side, not by
        /// this declaration.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelDevOflFiles")]
        public static extern int NETCLIENT_MCDelDevOflFiles(string szFileIDs, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// Reports to pfnDownData like the other offline-task calls, and writes a handle through
        /// lpHandle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelDevOflByTaskIDs")]
        public static extern int NETCLIENT_MCDelDevOflByTaskIDs(string szTaskIDs, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// Takes an int handle by value, the same type that the CMD and MC calls write through
        /// their ref lpHandle parameters.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CMDReleaseHandle")]
        public static extern int NETCLIENT_CMDReleaseHandle(int lHandle);

        /// <summary>
        /// This export is declared twice. Overload resolution picks this declaration when the last
        /// argument is an FnDownloadProgress, and the one further down when it is a
        /// FUNMCMsgCB_LNew. Both marshal the delegate as a function pointer to the same entry
        /// point. szFileName is ANSI.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StorePicUploadEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StorePicUploadEx([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szFileName, IntPtr pData, int len, FnDownloadProgress fnDownloadProgress);

        /// <summary>
        /// nCameraID is an Int32, identical to int. Only the device ID needs string conversion.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StopShotEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_StopShotEx(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string pszDevIDNO, Int32 nCameraID);


        /// <summary>
        /// pszTargetDir is ANSI, so a directory path with characters outside the system code page
        /// may not convert intact. The file-ready notice arrives through FnOnFileReady, which has
        /// no pUsr argument, so any context it needs must come from managed state.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_ImmediateShotEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_ImmediateShotEx(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string pszDevIDNO, string pszTargetDir, IntPtr pData, int len, FnOnFileReady fnOnFileReady);

        /// <summary>
        /// Returns a raw native pointer rather than marshaled data, so the caller reads the memory
        /// behind it with Marshal methods. bChanged is written through its ref parameter. It is
        /// declared next to NETCLIENT_TaxiCS_GetVehicleStatusEnd, which takes no arguments.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_GetVehicleStatusBegin", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr NETCLIENT_TaxiCS_GetVehicleStatusBegin(ref int bChanged);

        /// <summary>
        /// Same raw-pointer return, but with DataLen in place of bChanged, written through ref.
        /// This gives the caller a length to use when copying from the returned pointer.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_GetVehicleStatusBeginEx", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr NETCLIENT_TaxiCS_GetVehicleStatusBeginEx(ref int DataLen);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_GetVehicleStatusEnd", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_GetVehicleStatusEnd();

        /// <summary>
        /// Three caller-allocated buffers, each followed by its length. Unlike NETCLIENT_GetRole's
        /// StringBuilder parameters, nothing is converted here. The caller allocates each block
        /// with at least its stated length, decodes the bytes afterwards and frees the blocks.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetNameAndRole")]
        public static extern int NETCLIENT_GetNameAndRole(IntPtr szName, int lenName, IntPtr szMids, int lenMids, IntPtr szBids, int lenBids);

        /// <summary>
        /// All three values come back through ref ints passed as pointers. C# requires ref
        /// arguments to be definitely assigned, so the caller initializes them, for example to 0,
        /// before the call.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetUsrAndCompanyAndSid")]
        public static extern int NETCLIENT_GetUsrAndCompanyAndSid(ref int userId, ref int nCompanyId, ref int nSid);


        /// <summary>
        /// Reply callback of many MC and TaxiCmd requests. pMsg is a raw pointer into native memory
        /// and has to be read inside the callback with Marshal methods. It is distinct from
        /// FUNMCMsgCB_L below, despite having the same parameters.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB(IntPtr pMsg, IntPtr pUsr);
        /// <summary>
        /// Message callback registered on handle groups such as device config download and upload,
        /// alarm and log queries, file uploads and device upgrades. The nMsg values are listed in
        /// the FUN_MSG_* constants and the enums at the end of the class.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMsgCB(int nMsg, int nParam, IntPtr pUsr);
        /// <summary>
        /// Registered through NETCLIENT_MNSetNormalCmdCB. szContent is a string parameter, so for
        /// each call the marshaler decodes the native text as ANSI into a new managed string, and
        /// the callback has no native memory of its own to free.
        /// </summary>
        public delegate void FUNHttpCmdCB(int nMsg, string szContent, IntPtr pUsr);
        /// <summary>
        /// pDataBuf arrives as a string, so the marshaler decodes native bytes as ANSI up to the
        /// first zero byte, and nDataLen plays no part in that conversion. FunUserTransparentCB
        /// further down takes the same kind of buffer as an IntPtr, which lets the caller copy
        /// exactly nDataLen bytes. This type is used by the user-transparent, hardware-info,
        /// fence-relation and face-ID-relation registrations.
        /// </summary>
        public delegate void FUNUserTransparentCB(int nType, string pDataBuf, int nDataLen, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_VASetAlarmInfoCB. pAlarm is raw native memory accompanied by
        /// nLength, so copy no more than nLength bytes from it.
        /// </summary>
        public delegate void FUNAlarmInfoCB(IntPtr pAlarm, int nLength, IntPtr pUsr);
        /// <summary>
        /// Takes the struct by value, so for every call the marshaler copies the native data into a
        /// fresh managed value, and changes made inside the callback do not reach native memory.
        /// </summary>
        public delegate void FUNTrackDevCountCB(GPSTrackDevCount_S pTrackDevCount, IntPtr pUsr);
        /// <summary>
        /// With ref, the callback receives a managed view of the native struct, and for a
        /// non-blittable struct the marshaler copies it back after the callback returns.
        /// NETCLIENT_VTSetVTrackDataCB is declared with FUNVehiTrackDataCB_L, which takes the same
        /// data as an IntPtr.
        /// </summary>
        public delegate void FUNVehiTrackDataCB(ref GPSVehicleTrack_S pVehiTrack, IntPtr pUsr);
        /// <summary>
        /// Message callback shared by NETCLIENT_VTSetVTrackMsgCB and
        /// NETCLIENT_VTSetVTrackInFenceMsgCB.
        /// </summary>
        public delegate void FUNVehiTrackMsgCB(int nMsg, int nParam, IntPtr pUsr);
        /// <summary>
        /// Same ref-struct shape as FUNVehiTrackDataCB. NETCLIENT_VTSetVTrackCountCB is declared
        /// with FUNTrackCountCB_L instead, whose argument is an IntPtr.
        /// </summary>
        public delegate void FUNTrackCountCB(ref GPSTrackCount_S pTrackCount, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_TPSetTransPortMsgCB on the handle from
        /// NETCLIENT_TPOpenTransPortData.
        /// </summary>
        public delegate void FUNTransPortMsgCB(int nMsg, int nParam, IntPtr pUsr);
        /// <summary>
        /// By-value struct, like FUNTrackDevCountCB. NETCLIENT_VRSetRunningCB is declared with
        /// FUNVehiRunningCB_L, which takes an IntPtr.
        /// </summary>
        public delegate void FUNVehiRunningCB(GPSVehicleState_S pVehiRun, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_VSSetStatusCB. The two raw pointers, pVehiRun and pOnline,
        /// share a single nCount argument.
        /// </summary>
        public delegate void FUNVehiStatusCB(IntPtr pVehiRun, IntPtr pOnline, int nCount, IntPtr pUsr);
        /// <summary>
        /// Data callback for the config download, custom query and device file download handles.
        /// pBuf is native memory accompanying nLen, copied out with Marshal.Copy, and nPos arrives
        /// alongside as a plain int.
        /// </summary>
        public delegate void FUNDataCB(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr);
        /// <summary>
        /// This delegate and the next three share one shape. They are registered by
        /// NETCLIENT_USRSetDevOliResistanceCB, NETCLIENT_USRSetDevSnapshotPlanCB,
        /// NETCLIENT_USRSetDevFence and NETCLIENT_USRSetVehiDirveStatus, and nType selects how
        /// pData is read.
        /// </summary>
        public delegate void FUNDevOliResistanceCB(int nType, IntPtr pData, IntPtr pUsr);
        public delegate void FUNDevSnapshotPlan(int nType, IntPtr pData, IntPtr pUsr);
        public delegate void FUNDevFence(int nType, IntPtr pData, IntPtr pUsr);
        public delegate void FUNDriverSta(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Count callback registered with NETCLIENT_SetCustomCountCB.
        /// </summary>
        public delegate void FUNCountCB(int nCount, IntPtr pUsr);
        /// <summary>
        /// Count callback of the download-task query, registered with
        /// NETCLIENT_SetDloadTaskQueryCountCB.
        /// </summary>
        public delegate void FUNDloadTaskCountCB(int nCount, IntPtr pUsr);
        /// <summary>
        /// Data callback of the download-task query, registered with
        /// NETCLIENT_SetDloadTaskQueryDataCB. pTask is a raw native pointer read with Marshal
        /// methods.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNDloadTaskCB(IntPtr pTask, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DEVSetGetDevIPCB.
        /// </summary>
        public delegate void FUNGetDevIPCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Shared by NETCLIENT_DEVRegDevStatusCB and NETCLIENT_JsonRegDownCB. For the JSON
        /// download, nType takes the NETCLIENT_DownStatus values, for example 3 once the download
        /// is over.
        /// </summary>
        public delegate void FUNDownStatusCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DEVRegMapTabDownCB. nType is read with UPDOWNTYPE or
        /// EnumMapKey, which give the numbers 2, 3 and 4 different names, with EnumMapKey adding 5.
        /// </summary>
        public delegate void FUNDownMapTabCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DOWNRegAppInfoCB.
        /// </summary>
        public delegate void FUNDownAppInfoCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DEVRegArmShieldDownCB.
        /// </summary>
        public delegate void FUNDownArmShieldCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DEVRegDevDownCBEx.
        /// </summary>
        public delegate void FUNDownDevCBEx(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Callback of the offline task, map line and marker, download task and OFL query calls.
        /// Its nType codes are listed in the OFFLINE_TASK_* and DOWNLOAD_TASK_* constants, which
        /// share the values 1, 2 and 3.
        /// </summary>
        public delegate void FUNDownDataCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_DEVRegDevDownCBSubInfoEx.
        /// </summary>
        public delegate void FUNDownDevSubInfoCBEx(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Carries nSubType in addition to nType, so NETCLIENT_DEVRegUserInfoDownCB callbacks are
        /// distinguished on two ints.
        /// </summary>
        public delegate void FUNDownUserInfoCB(int nType, int nSubType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Registered with NETCLIENT_USRSetDownUsrListCB.
        /// </summary>
        public delegate void FUNDownUsrListCB(int nType, IntPtr pData, IntPtr pUsr);
        /// <summary>
        /// Same parameters as FUNMCMsgCB, but a distinct delegate type. A method group converts to
        /// either type, yet an instance of one cannot be passed where the other is declared, so
        /// each registration's declared type decides which one to construct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB_L(IntPtr pMsg, IntPtr pUsr);
        /// <summary>
        /// JSON download callback with an explicit length. nType uses the DOWNTYPE codes (1 object,
        /// 2 timeout, 3 error), and pData comes with nDataLen, so the bytes can be decoded by
        /// length rather than by a zero terminator.
        /// </summary>
        public delegate void FUNDownJsonCB(int nType, IntPtr pData, int nDataLen, IntPtr pUsr);
        /// <summary>
        /// Login callbacks come in three shapes, registered by NETCLIENT_RegLoginMsg,
        /// NETCLIENT_RegLoginMsgEx (adds a data pointer and length) and NETCLIENT_RegNewLoginMsg
        /// (FUNNewLoginMsgCB).
        /// </summary>
        public delegate void FUNLoginMsgCB(int nMsg, IntPtr pUsr);
        public delegate void FUNLoginMsgCBEx(int nMsg, IntPtr pData, int len, IntPtr pUsr);
        /// <summary>
        /// Same shape as FunUserTransparentCB further down: an IntPtr buffer with its length in
        /// nDataLen.
        /// </summary>
        public delegate void FUNUserTransCB(int nType, IntPtr pDataBuf, int nDataLen, IntPtr pUsr);
        /// <summary>
        /// Registered on a VR handle through NETCLIENT_VRSetStateExDataCB, beside the running
        /// callback. pVehiStateExData is a raw pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNStateExDataCB(IntPtr pVehiStateExData, IntPtr pUsr);
        /// <summary>
        /// Subscription callback of NETCLIENT_JsonRegSubscribeCB. pData comes with nJsonLen, so the
        /// text can be decoded by length.
        /// </summary>
        public delegate void FUNJsonCB(IntPtr pData, int nJsonLen, IntPtr pUsr);
        /// <summary>
        /// The three ints are passed by reference, so each arrives as a native int pointer that the
        /// marshaler maps to the ref parameter. There is no pUsr, so the callback finds its context
        /// in managed state, with nFileID telling which upload a call concerns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNMCMsgCB_LNew(int nFileID, ref int nCurrent, ref int nTotalLen, ref int nState);
        /// <summary>
        /// Pointer-based variant of FUNTrackCountCB, registered with NETCLIENT_VTSetVTrackCountCB.
        /// The marshaler copies nothing, so the callback reads the native struct with
        /// Marshal.PtrToStructure during the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNTrackCountCB_L(IntPtr pTrackCount, IntPtr pUsr);
        /// <summary>
        /// Pointer-based variant of FUNVehiRunningCB, registered with NETCLIENT_VRSetRunningCB.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiRunningCB_L(IntPtr pVehiRun, IntPtr pUsr);
        /// <summary>
        /// Pointer-based variant of FUNVehiTrackDataCB, registered with
        /// NETCLIENT_VTSetVTrackDataCB.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiTrackDataCB_L(IntPtr pVehiTrack, IntPtr pUsr);
        /// <summary>
        /// Data callback of the in-fence track search, registered with
        /// NETCLIENT_VTSetVTrackInFenceDataCB.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FUNVehiTrackDataCB_Search(IntPtr pTrackInFenceInfo, IntPtr pUsr);
        /// <summary>
        /// Progress callback of the FnDownloadProgress overload of
        /// NETCLIENT_TaxiCmd_StorePicUploadEx. From nCurrent and nTotalLen a caller can derive a
        /// share, for example 512 of 2048 gives 25 percent. The device ID here is decoded by
        /// default ANSI marshaling, not by the custom marshaler.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FnDownloadProgress(string pszDevIDNO, int nFileID, int nFileType, int nCurrent, int nTotalLen, int nState);
        /// <summary>
        /// File-ready callback of NETCLIENT_TaxiCmd_ImmediateShotEx. nFileID is unsigned, unlike
        /// the int file IDs elsewhere, so values above int.MaxValue arrive intact here.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void FnOnFileReady(string szDevIDNO, string pszFileName, uint nFileID, int nState);
        /// <summary>
        /// Differs from FUNUserTransparentCB in the case of its name and in taking the buffer as
        /// IntPtr. NETCLIENT_RegDevOflTaskLogExCB is declared with this type.
        /// </summary>
        public delegate void FunUserTransparentCB(int nType, IntPtr pDataBuf, int nDataLen, IntPtr pUsr);

        /// <summary>
        /// Filled by NETCLIENT_GetDevUpgradeFileInfoEx and NETCLIENT_GetDevUpgradeFileInfoExW
        /// through a ref parameter. A C# struct defaults to sequential layout, so the native side
        /// sees two ints followed by 128 inline bytes: 4 + 4 + 128 = 136 bytes, with no padding
        /// needed.
        /// </summary>
        public struct GPSDEVUpgradeFileEx_S
        {
            public int nDevType;
            public int nFileLength;
            /// <summary>
            /// ByValArray embeds exactly 128 bytes in the struct. If the caller sets szVersion to a
            /// shorter array before a by-ref call, marshaling throws an ArgumentException. The
            /// bytes are left undecoded, so the caller chooses the encoding.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] szVersion;
        }

        /// <summary>
        /// Alarm shield entries go as an array pointer, with nCount entries read. Here the count is
        /// an int, while several other array calls in this class use uint.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetUsrAlarmShield")]
        public static extern int NETCLIENT_MCSetUsrAlarmShield(GPSAlarmShield_S[] pAlarm, int nCount, IntPtr pUsr, FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// pMarkerInfo is caller-owned unmanaged memory holding markerCount markers in the native
        /// layout. NETCLIENT_MCAddMapMarker further down sends a single marker and replies through
        /// FUNMCMsgCB_L instead.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CMDAddMapMarkers")]
        public static extern int NETCLIENT_CMDAddMapMarkers(IntPtr pMarkerInfo, int markerCount, IntPtr pUsr, FUNDownDataCB callback, ref int lpHandle);

        /// <summary>
        /// nMarkerID is unsigned. The reply type is FUNMCMsgCB_L, not FUNMCMsgCB, so the delegate
        /// constructed must match this declaration.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelMapMarker")]
        public static extern int NETCLIENT_MCDelMapMarker(uint nMarkerID, IntPtr pUsr, FUNMCMsgCB_L callback, ref int lpHandle);

        /// <summary>
        /// pUserMapConfig is caller-owned unmanaged memory, like the other IntPtr inputs.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetUsrMapConfig")]
        public static extern int NETCLIENT_MCSetUsrMapConfig(IntPtr pUserMapConfig, IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB, ref int lpHandle);

        /// <summary>
        /// pData is a string, converted to ANSI with a terminating zero, while nLength travels
        /// separately. For example, "abc" converts to 3 bytes plus the terminator, so a length
        /// taken from the C# string matches only while every character converts to one byte.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCTransparentPortData")]
        public static extern int NETCLIENT_MCTransparentPortData([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nType, string pData, int nLength,
                                                                 IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB, ref int lpHandle);

        /// <summary>
        /// Request for nChannel. The result comes back through funmcMsgCb as a raw pMsg pointer,
        /// and a handle is written through lpHandle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCGetVideoColor")]
        public static extern int NETCLIENT_MCGetVideoColor([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nChannel, IntPtr pUsr,
                                                           FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// Counterpart of NETCLIENT_MCGetVideoColor, with an extra pColor input pointer placed
        /// before pUsr.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetVideoColor")]
        public static extern int NETCLIENT_MCSetVideoColor([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nChannel, IntPtr pColor, IntPtr pUsr,
                                                           FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// Registers the FUNMCMsgCB_L delegate with no handle. Like the next declaration, it states
        /// StdCall explicitly, which is the same convention as the default Winapi on Windows.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_SetSubscribeStatusCallback", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCS_SetSubscribeStatusCallback(IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB_L);

        /// <summary>
        /// Takes the same pUsr and FUNMCMsgCB_L pair as the call above.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_SubscribeStatus", CallingConvention = CallingConvention.StdCall)]

        public static extern int NETCLIENT_TaxiCS_SubscribeStatus(IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB_L);

        /// <summary>
        /// pData and len describe a caller-owned block. With no callback parameter, the int return
        /// is the only result.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_SetDevParam")]
        public static extern int NETCLIENT_TaxiCmd_SetDevParam([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len);

        /// <summary>
        /// Data_SvrQueryDevParam is passed without ref, so whether it travels as a pointer or as a
        /// copy on the stack depends on whether that type is a class or a struct; len is sent
        /// separately.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_QueryDevParam")]
        public static extern int NETCLIENT_TaxiCmd_QueryDevParam([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrQueryDevParam pData, int len,
                                                                IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Same pattern as NETCLIENT_TaxiCmd_QueryDevParam, with a Data_SvrCtrlDev argument and a
        /// FUNMCMsgCB reply.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_ControlDev")]
        public static extern int NETCLIENT_TaxiCmd_ControlDev([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrCtrlDev pData, int len,
                                                              IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Takes only the device ID and the reply callback.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_QueryPosInfo")]
        public static extern int NETCLIENT_TaxiCmd_QueryPosInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Same pattern, with a Data_SvrPosTraceCtrl argument.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_PosTraceCtrl")]
        public static extern int NETCLIENT_TaxiCmd_PosTraceCtrl([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrPosTraceCtrl pData, int len,
                                                                IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// The text goes as a raw block plus len, so the caller picks its encoding, unlike
        /// NETCLIENT_MCSendText, which takes a string.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_TextSend")]
        public static extern int NETCLIENT_TaxiCmd_TextSend([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr data, int len);

        /// <summary>
        /// Raw block plus len, with the reply through FUNMCMsgCB_L rather than FUNMCMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_SetEvent")]
        public static extern int NETCLIENT_TaxiCmd_SetEvent([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                            IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Same shape as NETCLIENT_TaxiCmd_SetEvent.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_QuestionSend")]
        public static extern int NETCLIENT_TaxiCmd_QuestionSend([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Data_SvrPhoneCallback is passed without ref, as with the other typed TaxiCmd arguments,
        /// and the reply uses FUNMCMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_PhoneCallback")]
        public static extern int NETCLIENT_TaxiCmd_PhoneCallback([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrPhoneCallback pData, int len,
                                                                 IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Raw block plus len, with no callback.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_SetPhoneDirectory")]
        public static extern int NETCLIENT_TaxiCmd_SetPhoneDirectory([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len);

        /// <summary>
        /// Same pattern, with a Data_SvrVehicleCtrl argument.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_VehicleCtrl")]
        public static extern int NETCLIENT_TaxiCmd_VehicleCtrl([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrVehicleCtrl pData, int len,
                                                               IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Reports through FUNMCMsgCB_L. The Ex form above instead takes a target directory and
        /// reports through FnOnFileReady.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_ImmediateShot")]
        public static extern int NETCLIENT_TaxiCmd_ImmediateShot([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                 IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Raw block plus len, with the reply through FUNMCMsgCB_L.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StorePicSearch")]
        public static extern int NETCLIENT_TaxiCmd_StorePicSearch([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                  IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Same shape as NETCLIENT_TaxiCmd_StorePicSearch.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StoreMediaUpload")]
        public static extern int NETCLIENT_TaxiCmd_StoreMediaUpload([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                    IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Same shape as NETCLIENT_TaxiCmd_StorePicSearch.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StorePicUpload")]
        public static extern int NETCLIENT_TaxiCmd_StorePicUpload([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                  IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Second declaration of the export bound at the top of the class. It is picked when the
        /// last argument is a FUNMCMsgCB_LNew. This one has no explicit calling convention, which
        /// on Windows resolves to the same stdcall as the other overload.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_StorePicUploadEx")]
        public static extern int NETCLIENT_TaxiCmd_StorePicUploadEx([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szFileName, IntPtr pData, int len, FUNMCMsgCB_LNew fUNMCMsgCB);

        /// <summary>
        /// Raw block plus len, with a FUNMCMsgCB_L reply and StdCall stated explicitly.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_OrderTaskSend", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_OrderTaskSend([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                                 IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Raw block plus len, with no callback.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_AnswerResultSend", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_AnswerResultSend([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData,
                                                                    int len);

        /// <summary>
        /// ID is passed as a pointer plus len, so the caller builds it in unmanaged memory.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_CenterCancelOrder", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_TaxiCmd_CenterCancelOrder([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr ID,
                                                                     int len);

        /// <summary>
        /// Data_SvrPerEquInsDownUnvTrans is passed without ref, and the reply uses FUNMCMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_DownUnvTrans")]
        public static extern int NETCLIENT_TaxiCmd_DownUnvTrans([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrPerEquInsDownUnvTrans pData, int len,
                                                                IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// Raw block plus len, with a FUNMCMsgCB_L reply.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_AudioSearch")]
        public static extern int NETCLIENT_TaxiCmd_AudioSearch([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                               IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Takes only the device ID, as does NETCLIENT_TaxiCmd_RelieveAlarm below.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_ConfirmAlarm")]
        public static extern int NETCLIENT_TaxiCmd_ConfirmAlarm([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_RelieveAlarm")]
        public static extern int NETCLIENT_TaxiCmd_RelieveAlarm([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO);

        /// <summary>
        /// Raw block plus len, with a FUNMCMsgCB_L reply.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_PatrolDev")]
        public static extern int NETCLIENT_TaxiCmd_PatrolDev([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pData, int len,
                                                             IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Data_SvrCleanDriverWorkQualiInfo is passed without ref, and the reply uses FUNMCMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCmd_CleanTerminalStoreDriverInfo")]
        public static extern int NETCLIENT_TaxiCmd_CleanTerminalStoreDriverInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Data_SvrCleanDriverWorkQualiInfo pData, int len,
                                                                IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        /// <summary>
        /// bPriorRGB16 is an optional C# parameter, so NETCLIENT_Initialize() sends 0. It is an int
        /// rather than a bool, so the caller passes the number explicitly.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_Initialize")]
        public static extern int NETCLIENT_Initialize(int bPriorRGB16 = 0);

        /// <summary>
        /// Returns void, so managed code cannot observe whether it succeeded.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_UnInitialize")]
        public static extern void NETCLIENT_UnInitialize();

        /// <summary>
        /// Returns void and takes the count as a plain int.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetRecntCount")]
        public static extern void NETCLIENT_SetRecntCount(int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetPasswordType")]
        public static extern int NETCLIENT_SetPasswordType(int nPwdType);

        /// <summary>
        /// NETCLIENT_GetUserId, NETCLIENT_GetAdminId and NETCLIENT_IsAdmin take no arguments and
        /// report through an int return; IsAdmin's result is an int, not a bool.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetUserId")]
        public static extern int NETCLIENT_GetUserId();

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetAdminId")]
        public static extern int NETCLIENT_GetAdminId();

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_IsAdmin")]
        public static extern int NETCLIENT_IsAdmin();

        /// <summary>
        /// accountName is a caller-allocated buffer, and maxLen tells the native side its size.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetAccountName")]
        public static extern int NETCLIENT_GetAccountName(IntPtr accountName, int maxLen);
        /// <summary>
        /// Registers the Ex login callback, which adds a data pointer and its length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegLoginMsgEx")]
        public static extern int NETCLIENT_RegLoginMsgEx(IntPtr pUsr, FUNLoginMsgCBEx fUNLoginMsgCB);
        /// <summary>
        /// Registers FUNNewLoginMsgCB, declared just below.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegNewLoginMsg")]
        public static extern int NETCLIENT_RegNewLoginMsg(IntPtr pUsr, FUNNewLoginMsgCB fUNLoginMsgCB);
        /// <summary>
        /// Registers the plain login callback, which receives only nMsg and pUsr.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegLoginMsg")]
        public static extern int NETCLIENT_RegLoginMsg(IntPtr pUsr, FUNLoginMsgCB fUNLoginMsgCB);
        /// <summary>
        /// Reports nClientId, nAid, isAdmin and an account buffer with its length in one call.
        /// account is raw native memory of len bytes.
        /// </summary>
        public delegate void FUNNewLoginMsgCB(int nMsg, int nClientId, int nAid, int isAdmin, IntPtr account, int len, IntPtr pUsr);
        /// <summary>
        /// Every string argument is an IntPtr, so the caller converts server, company, user and
        /// password into native memory itself, chooses their encoding and frees them after the
        /// call. NETCLIENT_TaxiCS_ClientLogin below takes the same values as ANSI strings.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_LoginDirSvr")]
        public static extern int NETCLIENT_LoginDirSvr(IntPtr pSvrIP, UInt16 usPort, IntPtr szCompany, IntPtr szUsr, IntPtr szPwd, int nType);

        /// <summary>
        /// All four strings are marshaled as ANSI, and usPort is UInt16.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_ClientLogin")]
        public static extern int NETCLIENT_TaxiCS_ClientLogin(string pSvrIP, UInt16 usPort, string szCompany, string szUsr, string szPwd, int nType);
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetClientInternalVersion")]
        public static extern int NETCLIENT_SetClientInternalVersion(int nInternalVersion);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_LogoutDirSvr")]
        public static extern int NETCLIENT_LogoutDirSvr();

        /// <summary>
        /// Output goes into caller-allocated memory: pSvrIP with nIPLen, pPort for the port, and
        /// pSession with nSessionLen. Both lengths are uint.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetDirSvr")]
        public static extern int NETCLIENT_GetDirSvr(IntPtr pSvrIP, uint nIPLen, IntPtr pPort, IntPtr pSession, uint nSessionLen);

        /// <summary>
        /// ushort is the same type as UInt16, so the port range is 0 to 65535.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetUserSvrInfo")]
        public static extern int NETCLIENT_SetUserSvrInfo(string pSvrIP, ushort usPort);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetSvrVersion")]
        public static extern int NETCLIENT_GetSvrVersion();
        /// <summary>
        /// userName and pd are ANSI strings, and the port is UInt16.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CheckLogin")]
        public static extern int NETCLIENT_CheckLogin(string userName, string pd, string serverIp, UInt16 port);

        /// <summary>
        /// App info group: the open call receives the handle through lpHandle, and
        /// NETCLIENT_DOWNRegAppInfoCB, NETCLIENT_DOWNStartAppInfo, NETCLIENT_DOWNStopAppInfo and
        /// NETCLIENT_DOWNCloseAppInfo take it by value.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DOWNOpenAppInfo")]
        public static extern int NETCLIENT_DOWNOpenAppInfo(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DOWNRegAppInfoCB")]
        public static extern int NETCLIENT_DOWNRegAppInfoCB(int lHandle, IntPtr pUsr, FUNDownAppInfoCB fUNDownAppInfoCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DOWNStartAppInfo")]
        public static extern int NETCLIENT_DOWNStartAppInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DOWNStopAppInfo")]
        public static extern int NETCLIENT_DOWNStopAppInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DOWNCloseAppInfo")]
        public static extern int NETCLIENT_DOWNCloseAppInfo(int lHandle);
        /// <summary>
        /// NETCLIENT_TaxiCS_GetDevList and NETCLIENT_TaxiCS_GetDevListEx deliver through a
        /// FUNMCMsgCB_L callback rather than a handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_GetDevList")]
        public static extern int NETCLIENT_TaxiCS_GetDevList(IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TaxiCS_GetDevListEx")]
        public static extern int NETCLIENT_TaxiCS_GetDevListEx(IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);
        /// <summary>
        /// Device download group: open, then NETCLIENT_DEVSetCharEx, NETCLIENT_DEVRegDevDownCBEx,
        /// NETCLIENT_DEVStartDevDownEx, NETCLIENT_DEVStopDevDownEx and NETCLIENT_DEVCloseDevDownEx
        /// on the same int handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenDevDownEx")]
        public static extern int NETCLIENT_DEVOpenDevDownEx(ref int lpHandle);

        /// <summary>
        /// bUtf8 defaults to true in C#. A bool parameter is marshaled as a 4-byte Win32 BOOL, so
        /// the native side sees 1 or 0 in an int.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVSetCharEx")]
        public static extern int NETCLIENT_DEVSetCharEx(int lHandle, bool bUtf8 = true);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegDevDownCBEx")]
        public static extern int NETCLIENT_DEVRegDevDownCBEx(int lHandle, IntPtr pUsr, FUNDownDevCBEx fUNDownDevCBEx);

        /// <summary>
        /// nMgrType and nDevType are supplied when starting, not when opening.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartDevDownEx")]
        public static extern int NETCLIENT_DEVStartDevDownEx(int lHandle, int nMgrType, int nDevType);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopDevDownEx")]
        public static extern int NETCLIENT_DEVStopDevDownEx(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseDevDownEx")]
        public static extern int NETCLIENT_DEVCloseDevDownEx(int lHandle);
        /// <summary>
        /// Sub-info group, following the same open, register, start, stop and close sequence, with
        /// NETCLIENT_DEVSetDevDownSubInfoParamEx for the device list.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenDevDownSubInfoEx")]
        public static extern int NETCLIENT_DEVOpenDevDownSubInfoEx(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegDevDownCBSubInfoEx")]
        public static extern int NETCLIENT_DEVRegDevDownCBSubInfoEx(int lpHandle, IntPtr pUser, FUNDownDevSubInfoCBEx funDownDevSubInfoCbEx);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartDevDownSubInfoEx")]
        public static extern int NETCLIENT_DEVStartDevDownSubInfoEx(int lpHandle, int nMgrType, int nDevType);

        /// <summary>
        /// [In, Out] copies the device entries to native memory and back after the call, so changes
        /// the native side makes are visible in devIds. nDevCount should not exceed devIds.Length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVSetDevDownSubInfoParamEx")]
        public static extern int NETCLIENT_DEVSetDevDownSubInfoParamEx(int lpHandle, int nDevCount, [In, Out] GPSDeviceIDNO_S[] devIds, int nLength);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopDevDownSubInfoEx")]
        public static extern int NETCLIENT_DEVStopDevDownSubInfoEx(int lpHandle);

        /// <summary>
        /// The export is spelled NETCLIENT_DEVCloseDevDowSubInfonEx. EntryPoint must match it
        /// character for character, or the first call throws EntryPointNotFoundException.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseDevDowSubInfonEx")]
        public static extern int NETCLIENT_DEVCloseDevDowSubInfonEx(int lpHandle);
        /// <summary>
        /// Status download group. Besides registration, start, stop and close,
        /// NETCLIENT_DEVSetStatusDevice supplies the devices.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenDevStatusDown")]
        public static extern int NETCLIENT_DEVOpenDevStatusDown(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegDevStatusCB")]
        public static extern int NETCLIENT_DEVRegDevStatusCB(int lHandle, IntPtr pUsr, FUNDownStatusCB fUNDownStatusCB);

        /// <summary>
        /// The array is passed with an int count, which must not exceed pDevice.Length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVSetStatusDevice")]
        public static extern int NETCLIENT_DEVSetStatusDevice(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartDevStatusDown")]
        public static extern int NETCLIENT_DEVStartDevStatusDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopDevStatusDown")]
        public static extern int NETCLIENT_DEVStopDevStatusDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseDevStatusDown")]
        public static extern int NETCLIENT_DEVCloseDevStatusDown(int lHandle);
        /// <summary>
        /// Arm shield group, following the open, register, start, stop and close sequence.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenArmShieldDown")]
        public static extern int NETCLIENT_DEVOpenArmShieldDown(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegArmShieldDownCB")]
        public static extern int NETCLIENT_DEVRegArmShieldDownCB(int lHandle, IntPtr pUsr, FUNDownArmShieldCB fUNDownArmShieldCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartArmShieldDown")]
        public static extern int NETCLIENT_DEVStartArmShieldDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopArmShieldDown")]
        public static extern int NETCLIENT_DEVStopArmShieldDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseArmShieldDown")]
        public static extern int NETCLIENT_DEVCloseArmShieldDown(int lHandle);

        /// <summary>
        /// The plain and Ex open calls both write an int handle of the kind the map table
        /// registration, start, stop and close calls below take.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenMapTabDown")]
        public static extern int NETCLIENT_DEVOpenMapTabDown(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenMapTabDownEx")]
        public static extern int NETCLIENT_DEVOpenMapTabDownEx(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegMapTabDownCB")]
        public static extern int NETCLIENT_DEVRegMapTabDownCB(int lHandle, IntPtr pUsr, FUNDownMapTabCB fUNDownMapTabCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartMapTabDown")]
        public static extern int NETCLIENT_DEVStartMapTabDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopMapTabDown")]
        public static extern int NETCLIENT_DEVStopMapTabDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseMapTabDown")]
        public static extern int NETCLIENT_DEVCloseMapTabDown(int lHandle);
        /// <summary>
        /// User info group. NETCLIENT_DEVSetUserInfoConfigDown adds an int nDownConfig between
        /// registration and start.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenUserInfoDown")]
        public static extern int NETCLIENT_DEVOpenUserInfoDown(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVRegUserInfoDownCB")]
        public static extern int NETCLIENT_DEVRegUserInfoDownCB(int lHandle, IntPtr pUsr, FUNDownUserInfoCB fUNDownUserInfoCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVSetUserInfoConfigDown")]
        public static extern int NETCLIENT_DEVSetUserInfoConfigDown(int lHandle, int nDownConfig);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStartUserInfoDown")]
        public static extern int NETCLIENT_DEVStartUserInfoDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopUserInfoDown")]
        public static extern int NETCLIENT_DEVStopUserInfoDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseUserInfoDown")]
        public static extern int NETCLIENT_DEVCloseUserInfoDown(int lHandle);
        /// <summary>
        /// nCompany defaults to -1 when omitted, while nType is required.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USROpenDownUsrList")]
        public static extern int NETCLIENT_USROpenDownUsrList(ref int lpHandle, int nType, int nCompany = -1);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRSetDownUsrListCB")]
        public static extern int NETCLIENT_USRSetDownUsrListCB(int lHandle, IntPtr pUsr, FUNDownUsrListCB fUNDownUsrListCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStartDownUsrList")]
        public static extern int NETCLIENT_USRStartDownUsrList(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStopDownUsrList")]
        public static extern int NETCLIENT_USRStopDownUsrList(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRCloseDownUsrList")]
        public static extern int NETCLIENT_USRCloseDownUsrList(int lHandle);
        /// <summary>
        /// This group and the three after it register their callbacks through calls named Set
        /// rather than Reg, but with the same handle, pUsr and delegate triple.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USROpenDevOliResistance")]
        public static extern int NETCLIENT_USROpenDevOliResistance(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRSetDevOliResistanceCB")]
        public static extern int NETCLIENT_USRSetDevOliResistanceCB(int lHandle, IntPtr pUsr, FUNDevOliResistanceCB fUNDevOliResistanceCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStartDevOliResistance")]
        public static extern int NETCLIENT_USRStartDevOliResistance(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStopDevOliResistance")]
        public static extern int NETCLIENT_USRStopDevOliResistance(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRCloseDevOliResistance")]
        public static extern int NETCLIENT_USRCloseDevOliResistance(int lHandle);
        /// <summary>
        /// Snapshot plan group, registered with FUNDevSnapshotPlan.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USROpenDevSnapshotPlan")]
        public static extern int NETCLIENT_USROpenDevSnapshotPlan(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRSetDevSnapshotPlanCB")]
        public static extern int NETCLIENT_USRSetDevSnapshotPlanCB(int lHandle, IntPtr pUsr, FUNDevSnapshotPlan fUNDevSnapshotPlan);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStartDevSnapshotPlan")]
        public static extern int NETCLIENT_USRStartDevSnapshotPlan(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStopDevSnapshotPlan")]
        public static extern int NETCLIENT_USRStopDevSnapshotPlan(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRCloseDevSnapshotPlan")]
        public static extern int NETCLIENT_USRCloseDevSnapshotPlan(int lHandle);
        /// <summary>
        /// Fence group. NETCLIENT_USRSetDevFence is the registration call here.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USROpenDevFence")]
        public static extern int NETCLIENT_USROpenDevFence(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRSetDevFence")]
        public static extern int NETCLIENT_USRSetDevFence(int lHandle, IntPtr pUsr, FUNDevFence fUNDevFence);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStartDevFence")]
        public static extern int NETCLIENT_USRStartDevFence(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStopDevFence")]
        public static extern int NETCLIENT_USRStopDevFence(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRCloseDevFence")]
        public static extern int NETCLIENT_USRCloseDevFence(int lHandle);
        /// <summary>
        /// Drive status group, registered with FUNDriverSta.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USROpenVehiDirveStatus")]
        public static extern int NETCLIENT_USROpenVehiDirveStatus(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRSetVehiDirveStatus")]
        public static extern int NETCLIENT_USRSetVehiDirveStatus(int lHandle, IntPtr pUsr, FUNDriverSta fUNDriverSta);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStartVehiDirveStatus")]
        public static extern int NETCLIENT_USRStartVehiDirveStatus(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRStopVehiDirveStatus")]
        public static extern int NETCLIENT_USRStopVehiDirveStatus(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_USRCloseVehiDirveStatus")]
        public static extern int NETCLIENT_USRCloseVehiDirveStatus(int lHandle);
        /// <summary>
        /// User-transparent group. Its callback type, FUNUserTransparentCB, receives data as an
        /// ANSI string.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenUserTransparent")]
        public static extern int NETCLIENT_OpenUserTransparent(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegUserTransparentCB")]
        public static extern int NETCLIENT_RegUserTransparentCB(int lHandle, IntPtr pUsr, FUNUserTransparentCB fUNUserTransparentCB);

        /// <summary>
        /// pDataBuf is converted to ANSI with a zero terminator, while nDataLen travels separately,
        /// as with NETCLIENT_MCTransparentPortData.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetUserTransData")]
        public static extern int NETCLIENT_SetUserTransData(int lHandle, string pDataBuf, int nDataLen);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartUserTransparent")]
        public static extern int NETCLIENT_StartUserTransparent(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopUserTransparent")]
        public static extern int NETCLIENT_StopUserTransparent(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseUserTransparent")]
        public static extern int NETCLIENT_CloseUserTransparent(int lHandle);
        /// <summary>
        /// Config download group, with two callbacks: messages through NETCLIENT_DLSetGetDCfgMsgCB
        /// and data through NETCLIENT_DLSetGetDCfgDataCB, both on the handle written to
        /// lpGetDevCfg.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLOpenGetDevCfg")]
        public static extern int NETCLIENT_DLOpenGetDevCfg(ref int lpGetDevCfg, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLSetGetDCfgMsgCB")]
        public static extern int NETCLIENT_DLSetGetDCfgMsgCB(int lGetDevCfg, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLSetGetDCfgDataCB")]
        public static extern int NETCLIENT_DLSetGetDCfgDataCB(int lGetDevCfg, IntPtr pUsr, FUNDataCB fUNDataCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLStartGetDevCfg")]
        public static extern int NETCLIENT_DLStartGetDevCfg(int lGetDevCfg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLStopGetDevCfg")]
        public static extern int NETCLIENT_DLStopGetDevCfg(int lGetDevCfg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLCloseGetDevCfg")]
        public static extern int NETCLIENT_DLCloseGetDevCfg(int lGetDevCfg);

        /// <summary>
        /// szFile is ANSI while the device ID uses the custom marshaler, and nSvrID is an Int32.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenSetDevCfg")]
        public static extern int NETCLIENT_ULOpenSetDevCfg(ref int lpSetDevCfg, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, Int32 nSvrID, string szFile);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULSetSetDCfgMsgCB")]
        public static extern int NETCLIENT_ULSetSetDCfgMsgCB(int lSetDevCfg, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULStartSetDevCfg")]
        public static extern int NETCLIENT_ULStartSetDevCfg(int lSetDevCfg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULStopSetDevCfg")]
        public static extern int NETCLIENT_ULStopSetDevCfg(int lSetDevCfg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULCloseSetDevCfg")]
        public static extern int NETCLIENT_ULCloseSetDevCfg(int lSetDevCfg);
        /// <summary>
        /// Vehicle status group. NETCLIENT_VSSetStatusDevice supplies the devices, and
        /// NETCLIENT_VSStartVSChan and NETCLIENT_VSStopVSChan run the channel.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSOpenVehiStatus")]
        public static extern int NETCLIENT_VSOpenVehiStatus(ref int lpVSHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSSetStatusCB")]
        public static extern int NETCLIENT_VSSetStatusCB(int lVSHandle, IntPtr pUsr, FUNVehiStatusCB fUNVehiStatusCB);

        /// <summary>
        /// The array is passed with an int count, which must not exceed pDevice.Length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSSetStatusDevice")]
        public static extern int NETCLIENT_VSSetStatusDevice(int lVSHandle, GPSDeviceIDNO_S[] pDevice, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSStartVSChan")]
        public static extern int NETCLIENT_VSStartVSChan(int lVSHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSStopVSChan")]
        public static extern int NETCLIENT_VSStopVSChan(int lVSHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VSCloseVehiStatus")]
        public static extern int NETCLIENT_VSCloseVehiStatus(int lVSHandle);
        /// <summary>
        /// VR group, with running and extended state callbacks and a device list edited through
        /// add, delete and update calls.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VROpenVehiRun")]
        public static extern int NETCLIENT_VROpenVehiRun(ref int lpVRHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRSetRunningCB")]
        public static extern int NETCLIENT_VRSetRunningCB(int lVRHandle, IntPtr pUsr, FUNVehiRunningCB_L fUNVehiRunningCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRSetStateExDataCB")]
        public static extern int NETCLIENT_VRSetStateExDataCB(int lVRHandle, IntPtr pUsr, FUNStateExDataCB fUNVehiStateExDataCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRStartVRChan")]
        public static extern int NETCLIENT_VRStartVRChan(int lVRHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRStopVRChan")]
        public static extern int NETCLIENT_VRStopVRChan(int lVRHandle);

        /// <summary>
        /// A device is added with both its numeric nDevID and its ID string, but
        /// NETCLIENT_VRDelDevice removes by nDevID alone, so the caller keeps the number it used
        /// when adding.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRAddDevice")]
        public static extern int NETCLIENT_VRAddDevice(int lVRHandle, int nDevID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRDelDevice")]
        public static extern int NETCLIENT_VRDelDevice(int lVRHandle, int nDevID);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRCloseVehiRun")]
        public static extern int NETCLIENT_VRCloseVehiRun(int lVRHandle);

        /// <summary>
        /// Takes only the handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VRUpdateDeviceList")]
        public static extern int NETCLIENT_VRUpdateDeviceList(int lVRHandle);
        /// <summary>
        /// Alarm group. NETCLIENT_VASetAlarmDevice supplies the devices as an array with an int
        /// count.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VAOpenVehiAlarm")]
        public static extern int NETCLIENT_VAOpenVehiAlarm(ref int lpVAHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VASetAlarmDevice")]
        public static extern int NETCLIENT_VASetAlarmDevice(int lVAHandle, GPSDeviceIDNO_S[] pDevice, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VASetAlarmInfoCB")]
        public static extern int NETCLIENT_VASetAlarmInfoCB(int lVAHandle, IntPtr pUsr, FUNAlarmInfoCB fUNAlarmInfoCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VAStartVAChan")]
        public static extern int NETCLIENT_VAStartVAChan(int lVAHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VAStopVAChan")]
        public static extern int NETCLIENT_VAStopVAChan(int lVAHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VACloseVehiAlarm")]
        public static extern int NETCLIENT_VACloseVehiAlarm(int lVAHandle);
        /// <summary>
        /// Track group. A receive timeout, message, data and count callbacks are set on the handle
        /// before the start call, which carries the query.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTOpenVehiTrack")]
        public static extern int NETCLIENT_VTOpenVehiTrack(ref int lpVTrackHandle);

        /// <summary>
        /// The timeout is in milliseconds, so 30000 stands for 30 seconds.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackSetLastRecvTimeout")]
        public static extern int NETCLIENT_VTSetVTrackSetLastRecvTimeout(int lpVTrackHandle, int dwMilliSeconds);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackMsgCB")]
        public static extern int NETCLIENT_VTSetVTrackMsgCB(int lVTrackHandle, IntPtr pUsr, FUNVehiTrackMsgCB fUNVehiTrackMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackDataCB")]
        public static extern int NETCLIENT_VTSetVTrackDataCB(int lVTrackHandle, IntPtr pUsr, FUNVehiTrackDataCB_L fUNVehiTrackDataCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackCountCB")]
        public static extern int NETCLIENT_VTSetVTrackCountCB(int lVTrackHandle, IntPtr pUsr, FUNTrackCountCB_L fUNTrackCountCB);

        /// <summary>
        /// pBegTime and pEndTime are caller-owned pointers to time values in the native layout.
        /// nType, nDistance and nParkTime are plain ints whose units the native side defines.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTStartVehiTrack")]
        public static extern int NETCLIENT_VTStartVehiTrack(int lVTrackHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pBegTime,
                                                            IntPtr pEndTime, int nType, int nDistance, int nParkTime);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTStopVehiTrack")]
        public static extern int NETCLIENT_VTStopVehiTrack(int lVTrackHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTCloseVehiTrack")]
        public static extern int NETCLIENT_VTCloseVehiTrack(int lVTrackHandle);
        /// <summary>
        /// In-fence track group, with its own message and data callbacks.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTOpenVehiTrackInFence")]
        public static extern int NETCLIENT_VTOpenVehiTrackInFence(ref int lpVTrackHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackInFenceMsgCB")]
        public static extern int NETCLIENT_VTSetVTrackInFenceMsgCB(int lVTrackHandle, IntPtr pUsr, FUNVehiTrackMsgCB fUNVehiTrackMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTSetVTrackInFenceDataCB")]
        public static extern int NETCLIENT_VTSetVTrackInFenceDataCB(int lVTrackHandle, IntPtr pUsr, FUNVehiTrackDataCB_Search funVehiTrackDataCbSearch);

        /// <summary>
        /// Device IDs go as an int[] of which nDevCount entries are read. pJingDu and pWeiDu are
        /// ANSI strings, and nRadius, nMapType and nMarkerType are plain ints.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTStartVehiTrackInFence")]
        public static extern int NETCLIENT_VTStartVehiTrackInFence(int lVTrackHandle, int[] pDevID, int nDevCount, IntPtr pBegTime,
                                                                   IntPtr pEndTime, int nMapType, int nMarkerType, string pJingDu, string pWeiDu, int nRadius);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTStopVehiTrackInFence")]
        public static extern int NETCLIENT_VTStopVehiTrackInFence(int lVTrackHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_VTCloseVehiTrackInFence")]
        public static extern int NETCLIENT_VTCloseVehiTrackInFence(int lVTrackHandle);
        /// <summary>
        /// Takes nStartIndex and nCount when opening, rather than in a later call.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TPOpenTransPortData")]
        public static extern int NETCLIENT_TPOpenTransPortData(ref int lpTransPortHandle, int nStartIndex, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TPSetTransPortMsgCB")]
        public static extern int NETCLIENT_TPSetTransPortMsgCB(int lTransPortHandle, IntPtr pUsr, FUNTransPortMsgCB fUNTransPortMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TPStopTransPort")]
        public static extern int NETCLIENT_TPStopTransPort(int lTransPortHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_TPCloseTransPort")]
        public static extern int NETCLIENT_TPCloseTransPort(int lTransPortHandle);
        /// <summary>
        /// Alarm query, with nStartIndex and nCount given at open and messages through FUNMsgCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenAlarmQuery")]
        public static extern int NETCLIENT_OpenAlarmQuery(ref int lpAlarmQueryHandle, int nStartIndex, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetAlarmQueryMsgCB")]
        public static extern int NETCLIENT_SetAlarmQueryMsgCB(int lAlarmQueryHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopAlarmQuery")]
        public static extern int NETCLIENT_StopAlarmQuery(int lAlarmQueryHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseAlarmQuery")]
        public static extern int NETCLIENT_CloseAlarmQuery(int lAlarmQueryHandle);
        /// <summary>
        /// User log query, following the same shape as the alarm query.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenUsrLogQueryEx")]
        public static extern int NETCLIENT_OpenUsrLogQueryEx(ref int lpUsrLogHandle, int nStartIndex, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetUsrLogMsgCB")]
        public static extern int NETCLIENT_SetUsrLogMsgCB(int lUsrLogHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopUsrLogQuery")]
        public static extern int NETCLIENT_StopUsrLogQuery(int lUsrLogHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseUsrLogQuery")]
        public static extern int NETCLIENT_CloseUsrLogQuery(int lUsrLogHandle);
        /// <summary>
        /// Custom query group, with message, data and count callbacks registered on one handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenQueryCustom")]
        public static extern int NETCLIENT_OpenQueryCustom(ref int lpQueryHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetCustomMsgCB")]
        public static extern int NETCLIENT_SetCustomMsgCB(int lpQueryHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetCustomDataCB")]
        public static extern int NETCLIENT_SetCustomDataCB(int lpQueryHandle, IntPtr pUsr, FUNDataCB fUNDataCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetCustomCountCB")]
        public static extern int NETCLIENT_SetCustomCountCB(int lpQueryHandle, IntPtr pUsr, FUNCountCB fUNCountCB);

        /// <summary>
        /// pID goes by ref, so the native side receives the address of the caller's int together
        /// with nCount. szParam and szFlg are ANSI.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartCustomQuery")]
        public static extern int NETCLIENT_StartCustomQuery(int lpQueryHandle, ref int pID, int nCount, int nType, string szParam, string szFlg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopCustomQuery")]
        public static extern int NETCLIENT_StopCustomQuery(int lpQueryHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseCustomQuery")]
        public static extern int NETCLIENT_CloseCustomQuery(int lpQueryHandle);
        /// <summary>
        /// [In, Out] makes the marshaler copy the task entries back after the call, so fields the
        /// native side fills are visible in pDownloadTask.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCAddDevDloadTask")]
        public static extern int NETCLIENT_MCAddDevDloadTask([In, Out] GPSDevDloadTask_S[] pDownloadTask, int nCount, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// IDs go as an int[] of which nCount entries are read.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelDevDloadTask")]
        public static extern int NETCLIENT_MCDelDevDloadTask(int[] pIDs, int nCount, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// Download-task query group, with message, data and count callbacks.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDloadTaskQuery")]
        public static extern int NETCLIENT_OpenDloadTaskQuery(ref int lpQueryHandle, int nStartIndex, int nCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDloadTaskQueryMsgCB")]
        public static extern int NETCLIENT_SetDloadTaskQueryMsgCB(int lpQueryHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDloadTaskQueryDataCB")]
        public static extern int NETCLIENT_SetDloadTaskQueryDataCB(int lpQueryHandle, IntPtr pUsr, FUNDloadTaskCB funDloadTaskCb);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDloadTaskQueryCountCB")]
        public static extern int NETCLIENT_SetDloadTaskQueryCountCB(int lpQueryHandle, IntPtr pUsr, FUNDloadTaskCountCB fUNDloadTaskCountCB);

        /// <summary>
        /// pDevice is [In, Out], and szLable uses the custom marshaler. tmBeg and tmEnd are
        /// caller-owned time pointers.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDloadTaskQuery")]
        public static extern int NETCLIENT_StartDloadTaskQuery(int lpQueryHandle, [In, Out] GPSDeviceIDNO_S[] pDevice, int nDevCount, int nStatus, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szLable, IntPtr tmBeg, IntPtr tmEnd);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDloadTaskQuery")]
        public static extern int NETCLIENT_StopDloadTaskQuery(int lpQueryHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDloadTaskQuery")]
        public static extern int NETCLIENT_CloseDloadTaskQuery(int lpQueryHandle);
        /// <summary>
        /// Both this and the next declaration set CharSet.Unicode, so the path goes as UTF-16 to
        /// the W export and to the plain export alike.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetDevUpgradeFileInfoW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_GetDevUpgradeFileInfoW(string wszFile, ref GPSDEVUpgradeFile_S pFileInfo);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetDevUpgradeFileInfo", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_GetDevUpgradeFileInfo(string szFile, ref GPSDEVUpgradeFile_S pFileInfo);

        /// <summary>
        /// CharSet.Unicode sends wszSrcFile as UTF-16, and pFile is a caller-owned pointer.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevUpgradeFileW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileW(ref int lHandle, IntPtr pFile, string wszSrcFile);

        /// <summary>
        /// Attaches a device ID to an already opened upload handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevParamFileSetDevIDNO")]
        public static extern int NETCLIENT_ULOpenDevParamFileSetDevIDNO(int lHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string pszDevIDNO);

        /// <summary>
        /// Also CharSet.Unicode, so the path goes as UTF-16 even though the export name has no W
        /// suffix.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevUpgradeFile", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFile(ref int lHandle, IntPtr pFile, string szSrcFile);

        /// <summary>
        /// Also CharSet.Unicode, so the path goes as UTF-16.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevParamFile", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevParamFile(ref int lHandle, string szSrcFile);

        /// <summary>
        /// No CharSet is set, so szSrcFile goes as ANSI. NETCLIENT_ULOpenFile2SvrMD5Ex opens
        /// without a file, and NETCLIENT_ULSetFileInfoMD5ExW then supplies the path as UTF-16 with
        /// pFileInfo.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenFile2SvrMD5")]
        public static extern int NETCLIENT_ULOpenFile2SvrMD5(ref int lHandle, string szSrcFile, int nFileType);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenFile2SvrMD5Ex")]
        public static extern int NETCLIENT_ULOpenFile2SvrMD5Ex(ref int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULSetFileInfoMD5ExW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULSetFileInfoMD5ExW(int lUploadHandle, string wszSrcFile, IntPtr pFileInfo);

        /// <summary>
        /// Upload group: message registration, start, stop, destination queries and close on the
        /// same int handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULSetUploadMsgCB")]
        public static extern int NETCLIENT_ULSetUploadMsgCB(int lUploadHandle, IntPtr pUsr, FUNMsgCB FUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULStartUpload")]
        public static extern int NETCLIENT_ULStartUpload(int lUploadHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULStopUpload")]
        public static extern int NETCLIENT_ULStopUpload(int lUploadHandle);

        /// <summary>
        /// lpSvrID is written through ref, and pDestFile is a caller-allocated buffer. No length is
        /// passed, so the buffer has to be as large as anything the native side may write.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULGetDestFileName")]
        public static extern int NETCLIENT_ULGetDestFileName(int lUploadHandle, ref int lpSvrID, IntPtr pDestFile);

        /// <summary>
        /// The file ID is written through ref.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULGetDestFileID")]
        public static extern int NETCLIENT_ULGetDestFileID(int lUploadHandle, ref int lpFileID);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULCloseUpload")]
        public static extern int NETCLIENT_ULCloseUpload(int lUploadHandle);

        /// <summary>
        /// pDevIDNO is a plain ANSI string here, not routed through the custom marshaler.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULSetDevIDNO")]
        public static extern int NETCLIENT_ULSetDevIDNO(int lUploadHandle, string pDevIDNO);
        /// <summary>
        /// CharSet.Unicode matches the W suffix of the export name, so the path is passed as
        /// UTF-16.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetDevUpgradeFileInfoExW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_GetDevUpgradeFileInfoExW(string wszFile, ref GPSDEVUpgradeFileEx_S pFileInfo);

        /// <summary>
        /// With no CharSet set, szFile goes as ANSI, unlike the W declaration above, which fills
        /// the same struct from a UTF-16 path.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_GetDevUpgradeFileInfoEx")]
        public static extern int NETCLIENT_GetDevUpgradeFileInfoEx(string szFile, ref GPSDEVUpgradeFileEx_S pFileInfo);


        /// <summary>
        /// lHandle is an IntPtr, not ref int. The caller supplies memory for the handle, for
        /// example from Marshal.AllocHGlobal(sizeof(int)), and reads it back with
        /// Marshal.ReadInt32.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevUpgradeFileExW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileExW(IntPtr lHandle, IntPtr pFile, string wszSrcFile);

        /// <summary>
        /// ANSI counterpart of the W call above, with the handle as ref int.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenDevUpgradeFileEx")]
        public static extern int NETCLIENT_ULOpenDevUpgradeFileEx(ref int lHandle, IntPtr pFile, string szSrcFile);

        /// <summary>
        /// szDevIDNO is a plain ANSI string here, while NETCLIENT_DUOpenDevUpgrade further down
        /// routes the same argument through the custom marshaler.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUOpenDevUpgradeEx")]
        public static extern int NETCLIENT_DUOpenDevUpgradeEx(ref int lHandle, string szDevIDNO, IntPtr pFile, int nSvrID, string szUpFile);


        /// <summary>
        /// CharSet.Unicode matches the W suffix of the export name, so the path is passed as
        /// UTF-16.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenMulSetDevSimCarNumW", CharSet = CharSet.Unicode)]
        public static extern int NETCLIENT_ULOpenMulSetDevSimCarNumW(ref int lHandle, IntPtr pFile, string wszSrcFile);

        /// <summary>
        /// ANSI counterpart of the W declaration above.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ULOpenMulSetDevSimCarNum")]

        public static extern int NETCLIENT_ULOpenMulSetDevSimCarNum(ref int lHandle, IntPtr pFile, string szSrcFile);

        /// <summary>
        /// Device upgrade group: open, then NETCLIENT_DUSetDevUpMsgCB, start, stop and close on the
        /// same int handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUOpenDevUpgrade")]
        public static extern int NETCLIENT_DUOpenDevUpgrade(ref int lHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pFile, int nSvrID, string szUpFile);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUSetDevUpMsgCB")]
        public static extern int NETCLIENT_DUSetDevUpMsgCB(int lUploadHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUStartDevUpgrade")]
        public static extern int NETCLIENT_DUStartDevUpgrade(int lUploadHandle);

        /// <summary>
        /// The export is spelled NETCLIENT_DUStopDevUgprade, and EntryPoint must keep that
        /// spelling.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUStopDevUgprade")]
        public static extern int NETCLIENT_DUStopDevUgprade(int lUploadHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUCloseDevUpgrade")]
        public static extern int NETCLIENT_DUCloseDevUpgrade(int lUploadHandle);
        /// <summary>
        /// cReserve and szSvrFile are ANSI strings, and nFileType and nSvrID are ints.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUOpenDevUploadFile")]
        public static extern int NETCLIENT_DUOpenDevUploadFile(ref int lHandle, string szDevIDNO, int nFileType, string cReserve, int nSvrID, string szSvrFile);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUSetDevUploadFileMsgCB")]
        public static extern int NETCLIENT_DUSetDevUploadFileMsgCB(int lUploadHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUStartDevUploadFile")]
        public static extern int NETCLIENT_DUStartDevUploadFile(int lUploadHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUStopDevUploadFile")]
        public static extern int NETCLIENT_DUStopDevUploadFile(int lUploadHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DUCloseDevUploadFile")]
        public static extern int NETCLIENT_DUCloseDevUploadFile(int lUploadHandle);
        /// <summary>
        /// Device IP group: open, NETCLIENT_DEVSetGetDevIPCB, NETCLIENT_DEVStopGetDevIPt (spelled
        /// so in the export) and close.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVOpenGetDevIP")]
        public static extern int NETCLIENT_DEVOpenGetDevIP(ref int lpHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVSetGetDevIPCB")]
        public static extern int NETCLIENT_DEVSetGetDevIPCB(int lHandle, IntPtr pUsr, FUNGetDevIPCB fUNGetDevIPCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVStopGetDevIPt")]
        public static extern int NETCLIENT_DEVStopGetDevIPt(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DEVCloseGetDevIP")]
        public static extern int NETCLIENT_DEVCloseGetDevIP(int lHandle);
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLOpenGetFileInfo")]
        public static extern int NETCLIENT_OFLOpenGetFileInfo(ref int lpHandle);

        /// <summary>
        /// Only nFileType is required; the other four selectors default to 0 when left out.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLSetGetFileInfo")]
        public static extern int NETCLIENT_OFLSetGetFileInfo(int lHandle, int nFileType, int nProtocol = 0, int nFactoryType = 0, int nDevType = 0, int nDevSubType = 0);

        /// <summary>
        /// szVesion is ANSI, and tmBeg and tmEnd are caller-owned time pointers.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLSetQueryInfo")]
        public static extern int NETCLIENT_OFLSetQueryInfo(int lHandle, string szVesion, IntPtr tmBeg, IntPtr tmEnd);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLSetGetFileInfoCB")]
        public static extern int NETCLIENT_OFLSetGetFileInfoCB(int lHandle, IntPtr pUsr, FUNDownDataCB pfn);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLStartGetOflFileInfo")]
        public static extern int NETCLIENT_OFLStartGetOflFileInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLStopGetFileInfo")]
        public static extern int NETCLIENT_OFLStopGetFileInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLCloseGetFileInfo")]
        public static extern int NETCLIENT_OFLCloseGetFileInfo(int lHandle);
        /// <summary>
        /// Offline device task group, with results through FUNDownDataCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLOpenGetDevOflTask")]
        public static extern int NETCLIENT_OFLOpenGetDevOflTask(ref int lpHandle);

        /// <summary>
        /// nFileType defaults to 0 when omitted.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLSetGetDevTaskInfo")]
        public static extern int NETCLIENT_OFLSetGetDevTaskInfo(int lHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nFileType = 0);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLSetGetDevTaskCB")]
        public static extern int NETCLIENT_OFLSetGetDevTaskCB(int lHandle, IntPtr pUsr, FUNDownDataCB pfn);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLStartGetDevTask")]
        public static extern int NETCLIENT_OFLStartGetDevTask(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLStopGetDevTask")]
        public static extern int NETCLIENT_OFLStopGetDevTask(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OFLCloseGetDevTask")]
        public static extern int NETCLIENT_OFLCloseGetDevTask(int lHandle);
        /// <summary>
        /// bEnable is marshaled as a 4-byte BOOL. The first argument is an int handle named
        /// lUploadHandle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_EnableTaxiProc")]
        public static extern int NETCLIENT_EnableTaxiProc(int lUploadHandle, bool bEnable);
        /// <summary>
        /// Version strings are supplied at open time as ANSI. Results come through
        /// FUNUserTransparentCB, whose data is decoded as an ANSI string.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevHardWareInfo")]
        public static extern int NETCLIENT_OpenDevHardWareInfo(ref int lpHandle, int nAiModuleMatchStatus, string pszAiModuleVersion, string pszMainModuleVersion);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegDevHardWareInofExCB")]
        public static extern int NETCLIENT_RegDevHardWareInofExCB(int lHandle, IntPtr pUsr, FUNUserTransparentCB funUserTransparentCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDevHardWareInfo")]
        public static extern int NETCLIENT_StartDevHardWareInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDevHardWareInfo")]
        public static extern int NETCLIENT_StopDevHardWareInfo(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDevHardWareInfo")]
        public static extern int NETCLIENT_CloseDevHardWareInfo(int lHandle);
        /// <summary>
        /// NETCLIENT_MCStartWork and NETCLIENT_MCStopWork take no arguments.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCStartWork")]
        public static extern int NETCLIENT_MCStartWork();


        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCStopWork")]
        public static extern int NETCLIENT_MCStopWork();

        /// <summary>
        /// Registers one message callback, with no handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCRegMsgCB")]
        public static extern int NETCLIENT_MCRegMsgCB(IntPtr pUsr, FUNMCMsgCB funmcMsgCb);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCReleaseMsg")]
        public static extern int NETCLIENT_MCReleaseMsg(IntPtr pMsg);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCReleaseHandle")]
        public static extern int NETCLIENT_MCReleaseHandle(int lHandle);

        /// <summary>
        /// Phone number and text are ANSI; only the device ID uses the custom marshaler. The Ex
        /// variant below has an identical signature.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendSMS")]
        public static extern int NETCLIENT_MCSendSMS([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nSMSType, string szPhoneNO, string szText);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendSMSEx")]
        public static extern int NETCLIENT_MCSendSMSEx([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nSMSType, string szPhoneNO, string szText);

        /// <summary>
        /// This and the next two text calls share identical signatures and differ only in export
        /// name.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendText")]
        public static extern int NETCLIENT_MCSendText([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szText, IntPtr pUsr, FUNMCMsgCB fUNMCMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendTextEx")]
        public static extern int NETCLIENT_MCSendTextEx([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szText, IntPtr pUsr, FUNMCMsgCB funmcMsgCb);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSendTextMoreEx")]
        public static extern int NETCLIENT_MCSendTextMoreEx([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, string szText, IntPtr pUsr, FUNMCMsgCB funmcMsgCb);

        /// <summary>
        /// Replies through FUNMCMsgCB_L.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCReadDevStatus")]
        public static extern int NETCLIENT_MCReadDevStatus([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, IntPtr pUsr, FUNMCMsgCB_L fUNMCMsgCB);

        /// <summary>
        /// Both passwords are ANSI strings, and a handle is written through lpHandle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCChangeUsrPwd")]
        public static extern int NETCLIENT_MCChangeUsrPwd(string szOld, string szNew, IntPtr pUsr, FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// bStart is marshaled as a 4-byte BOOL, and nDistance, nTime and nType are plain ints.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetGpsInterval")]
        public static extern int NETCLIENT_MCSetGpsInterval([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, bool bStart, int nDistance, int nTime,
                                                            int nType);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCCheckCtrlUsr")]
        public static extern int NETCLIENT_MCCheckCtrlUsr(string szUsr, string szPwd);

        /// <summary>
        /// CharSet.Ansi is stated here, but it is also the default, so strings convert as in the
        /// declarations without it. The device ID keeps its custom marshaler either way.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCReadMotionParam", CharSet = CharSet.Ansi)]
        public static extern int NETCLIENT_MCReadMotionParam([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nChannel, IntPtr pUsr, FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// pMotion is a caller-owned input pointer placed before pUsr.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCSetMotionParam", CharSet = CharSet.Ansi)]
        public static extern int NETCLIENT_MCSetMotionParam([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nChannel, IntPtr pMotion,
                                                            IntPtr pUsr, FUNMCMsgCB funmcMsgCb, ref int lpHandle);

        /// <summary>
        /// Sends a single marker, unlike NETCLIENT_CMDAddMapMarkers, which takes a count.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCAddMapMarker")]
        public static extern int NETCLIENT_MCAddMapMarker(IntPtr pMarkerInfo, IntPtr pUsr, FUNMCMsgCB_L callback, ref int lpHandle);
        /// <summary>
        /// Completes the group opened by NETCLIENT_MNOpenNormalCmd: register, start, stop and
        /// close, each taking that int handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MNSetNormalCmdCB")]
        public static extern int NETCLIENT_MNSetNormalCmdCB(int lHandle, IntPtr pUsr, FUNHttpCmdCB fUNHttpCmdCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MNStartNormalCmd")]
        public static extern int NETCLIENT_MNStartNormalCmd(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MNStopNormalCmd")]
        public static extern int NETCLIENT_MNStopNormalCmd(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MNCloseNormalCmd")]
        public static extern int NETCLIENT_MNCloseNormalCmd(int lHandle);

        /// <summary>
        /// Export of a second native library. Both paths are StringBuilders under CharSet.Unicode,
        /// so they go as UTF-16 buffers sized from each builder's Capacity and are copied back
        /// after the call.
        /// </summary>
        [DllImport("libAudioDecoder.dll", EntryPoint = "AUDIODECODER_DecoderFile", CharSet = CharSet.Unicode)]
        public static extern int AUDIODECODER_DecoderFile(StringBuilder pszSourceFile, StringBuilder pszTargetWavFile, int nSkipHeadLen);

        /// <summary>
        /// Same inputs as plain strings, which are copied in only.
        /// </summary>
        [DllImport("libAudioDecoder.dll", EntryPoint = "AUDIODECODER_DecoderSingleRecFile", CharSet = CharSet.Unicode)]
        public static extern int AUDIODECODER_DecoderSingleRecFile(string pszSourceFile, string pszTargetWavFile, int nSkipHeadLen);
        /// <summary>
        /// nSubMsgRespType is the reply type. With WEBCLIENT_REQTASKLIST (108) as the request, the
        /// reply is 109, and DOWNTYPE.DOWN_JSON_14002 or a NETCLIENT_DeviceDownType value goes in
        /// nMainMsgType.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonOpenDown")]
        public static extern int NETCLIENT_JsonOpenDown(ref int lpHandle, int nMainMsgType, int nSubMsgReqType, int nSubMsgRespType);

        /// <summary>
        /// One JSON download handle takes either FUNDownStatusCB, with no length, or, through
        /// NETCLIENT_JsonRegDownExCB, FUNDownJsonCB, with nDataLen.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonRegDownCB")]
        public static extern int NETCLIENT_JsonRegDownCB(int lHandle, IntPtr pUsr, FUNDownStatusCB funDownStatusCb);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonRegDownExCB")]
        public static extern int NETCLIENT_JsonRegDownExCB(int lHandle, IntPtr pUsr, FUNDownJsonCB funDownJsonCb);

        /// <summary>
        /// Takes the device array with no count argument.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonSetDownDevices")]
        public static extern int NETCLIENT_JsonSetDownDevices(int lHandle, GPSDeviceIDNO_S[] pDevice);

        /// <summary>
        /// strJsonReq is converted to ANSI, and nLength travels separately, so for non-ASCII text
        /// the converted byte count can differ from the C# string length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonSetDownReq")]
        public static extern int NETCLIENT_JsonSetDownReq(int lHandle, string strJsonReq, int nLength);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonStartDown")]
        public static extern int NETCLIENT_JsonStartDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonStopDown")]
        public static extern int NETCLIENT_JsonStopDown(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonCloseDown")]
        public static extern int NETCLIENT_JsonCloseDown(int lHandle);
        /// <summary>
        /// dest and source are caller-allocated unmanaged buffers. destLen goes by reference, so
        /// the native side can read the value the caller sets and overwrite it.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ZipCompress")]
        public static extern int NETCLIENT_ZipCompress(IntPtr dest, ref int destLen, IntPtr source, int sourceLen);

        /// <summary>
        /// Same argument shape as NETCLIENT_ZipCompress.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_ZipUncompress")]
        public static extern int NETCLIENT_ZipUncompress(IntPtr dest, ref int destLen, IntPtr source, int sourceLen);

        /// <summary>
        /// Device file download group, with separate message and data callbacks on one handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLOpenDevDownloadFile")]
        public static extern int NETCLIENT_DLOpenDevDownloadFile(ref int lpHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO, int nFileType);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLSetDevDownloadFileMsgCB")]
        public static extern int NETCLIENT_DLSetDevDownloadFileMsgCB(int lHandle, IntPtr pUsr, FUNMsgCB funMsgCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLSetDevDownloadFileDataCB")]
        public static extern int NETCLIENT_DLSetDevDownloadFileDataCB(int lHandle, IntPtr pUsr, FUNDataCB funDataCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLStartDevDownloadFile")]
        public static extern int NETCLIENT_DLStartDevDownloadFile(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLStopDevDownloadFile")]
        public static extern int NETCLIENT_DLStopDevDownloadFile(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_DLCloseDevDownloadFile")]
        public static extern int NETCLIENT_DLCloseDevDownloadFile(int lHandle);
        /// <summary>
        /// Subscription group. The Ex open adds subType, and the device list is set, extended,
        /// reduced or refreshed on the handle.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonOpenSubscribe")]
        public static extern int NETCLIENT_JsonOpenSubscribe(ref int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonOpenSubscribeEx")]
        public static extern int NETCLIENT_JsonOpenSubscribeEx(ref int lHandle, int subType);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonRegSubscribeCB")]
        public static extern int NETCLIENT_JsonRegSubscribeCB(int lHandle, IntPtr pUsr, FUNJsonCB funJsonCb);

        /// <summary>
        /// The array is passed with an int count, which must not exceed pDevice.Length.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonSetSubscribeDevices")]
        public static extern int NETCLIENT_JsonSetSubscribeDevices(int lHandle, GPSDeviceIDNO_S[] pDevice, int nCount);

        /// <summary>
        /// Add and remove take an array with no count. Add's array is [In, Out], so changes the
        /// native side makes are copied back; Remove's has no such attribute.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonAddSubscribeDevice")]
        public static extern int NETCLIENT_JsonAddSubscribeDevice(int lHandle, [In, Out] GPSDeviceIDNO_S[] pDevice);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonRemoveSubscribeDevice")]
        public static extern int NETCLIENT_JsonRemoveSubscribeDevice(int lHandle, GPSDeviceIDNO_S[] pDevice);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonUpdateSubscribeDeviceList")]
        public static extern int NETCLIENT_JsonUpdateSubscribeDeviceList(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonStartSubscribe")]
        public static extern int NETCLIENT_JsonStartSubscribe(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonStopSubscribe")]
        public static extern int NETCLIENT_JsonStopSubscribe(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_JsonCloseSubscribe")]
        public static extern int NETCLIENT_JsonCloseSubscribe(int lHandle);
        /// <summary>
        /// Offline task log group. The device ID goes through the custom marshaler at open time.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevOflTaskLog")]
        public static extern int NETCLIENT_OpenDevOflTaskLog(ref int lpHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string pDevIDNO);

        /// <summary>
        /// nType is a ulong, so it carries 64 bits, unlike the int type values elsewhere.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevOflTaskLogQueryInfo")]
        public static extern int NETCLIENT_SetDevOflTaskLogQueryInfo(int lHandle, ulong nType, IntPtr tmBeg, IntPtr tmEnd);

        /// <summary>
        /// Registered with FunUserTransparentCB, whose buffer arrives as an IntPtr with nDataLen.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegDevOflTaskLogExCB")]
        public static extern int NETCLIENT_RegDevOflTaskLogExCB(int lHandle, IntPtr pUsr, FunUserTransparentCB funUserTransparentCb);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDevOflTaskLog")]
        public static extern int NETCLIENT_StartDevOflTaskLog(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDevOflTaskLog")]
        public static extern int NETCLIENT_StopDevOflTaskLog(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDevOflTaskLog")]
        public static extern int NETCLIENT_CloseDevOflTaskLog(int lHandle);
        /// <summary>
        /// Fence relation group, registered with FUNUserTransparentCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevFenceRelation")]
        public static extern int NETCLIENT_OpenDevFenceRelation(ref int lpHandle);

        /// <summary>
        /// szDevIDNO is a plain ANSI string here, and tmBeg and tmEnd are caller-owned time
        /// pointers.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevFenceRelationQueryInfo")]
        public static extern int NETCLIENT_SetDevFenceRelationQueryInfo(int lpHandle, int nType, int nFenceId, string szDevIDNO, IntPtr tmBeg, IntPtr tmEnd);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegDevFenceRelationCB")]
        public static extern int NETCLIENT_RegDevFenceRelationCB(int lHandle, IntPtr pUsr, FUNUserTransparentCB funcTranseparentCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDevFenceRelation")]
        public static extern int NETCLIENT_StartDevFenceRelation(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDevFenceRelation")]
        public static extern int NETCLIENT_StopDevFenceRelation(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDevFenceRelation")]
        public static extern int NETCLIENT_CloseDevFenceRelation(int lHandle);
        /// <summary>
        /// Fence relation history group. The query is set in three calls: type and time range, a
        /// device array with a uint count, and a fence ID array with a uint count.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevFenceRelationHistory")]
        public static extern int NETCLIENT_OpenDevFenceRelationHistory(ref int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevFenceRelationHistoryQueryInfo")]
        public static extern int NETCLIENT_SetDevFenceRelationHistoryQueryInfo(int lpHandle, int nType, IntPtr tmBeg, IntPtr tmEnd);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevCountsRelationHistoryQueryInfo")]
        public static extern int NETCLIENT_SetDevCountsRelationHistoryQueryInfo(int lHandle, GPSDeviceIDNO_S[] pDevice, uint nDevCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetFenceIDsRelationHistoryQueryInfo")]
        public static extern int NETCLIENT_SetFenceIDsRelationHistoryQueryInfo(int lHandle, int[] pFenceIds, uint nFenceIdCount);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegDevFenceRelationHistoryCB")]
        public static extern int NETCLIENT_RegDevFenceRelationHistoryCB(int lHandle, IntPtr pUsr, FUNUserTransparentCB funTransparentCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDevFenceRelationHistory")]
        public static extern int NETCLIENT_StartDevFenceRelationHistory(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDevFenceRelationHistory")]
        public static extern int NETCLIENT_StopDevFenceRelationHistory(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDevFenceRelationHistory")]
        public static extern int NETCLIENT_CloseDevFenceRelationHistory(int lHandle);
        /// <summary>
        /// Face ID relation group, registered with FUNUserTransparentCB.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevFaceIdRelation")]
        public static extern int NETCLIENT_OpenDevFaceIdRelation(ref int lpHandle);

        /// <summary>
        /// szDevIDNO and szFaceId are ANSI strings.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevFaceIdRelationQueryInfo")]
        public static extern int NETCLIENT_SetDevFaceIdRelationQueryInfo(int lpHandle, int nType, string szDevIDNO, IntPtr tmBeg, IntPtr tmEnd, string szFaceId);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_RegDevFaceIdRelationCB")]
        public static extern int NETCLIENT_RegDevFaceIdRelationCB(int lHandle, IntPtr pUsr, FUNUserTransparentCB funcTranseparentCB);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StartDevFaceIdRelation")]
        public static extern int NETCLIENT_StartDevFaceIdRelation(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_StopDevFaceIdRelation")]
        public static extern int NETCLIENT_StopDevFaceIdRelation(int lHandle);

        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_CloseDevFaceIdRelation")]
        public static extern int NETCLIENT_CloseDevFaceIdRelation(int lHandle);
        /// <summary>
        /// Face ID relation history, opened with its handle through ref.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_OpenDevFaceIdRelationHistory")]
        public static extern int NETCLIENT_OpenDevFaceIdRelationHistory(ref int lHandle);

        /// <summary>
        /// szDevIDNO is ANSI, and tmBeg and tmEnd are caller-owned time pointers.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_SetDevFaceIdRelationHistoryQueryInfos")]
        public static extern int NETCLIENT_SetDevFaceIdRelationHistoryQueryInfos(int lpHandle, int nType, string szDevIDNO, IntPtr tmBeg, IntPtr tmEnd);

        // Message and type codes of the callbacks above, as the callers compare them. Download
        // callbacks report 1 for data, 2 for a failure or timeout and 3 for the end; message
        // callbacks of a parameter transfer report 1 for a start error, 2 for a normal stop and
        // 3 for a detail.
        public const int FUN_MSG_START_ERR = 1;
        public const int FUN_MSG_STOP_NORMAL = 2;
        public const int FUN_MSG_STOP_DETAIL = 3;

        /// <summary>
        /// These codes repeat the FUN_MSG_* values 1, 2 and 3, so a single switch that names
        /// constants from both sets fails to compile with duplicate case labels.
        /// </summary>
        public const int OFFLINE_TASK_MSG_CB_TYPE_PROGRESS = 1;
        public const int OFFLINE_TASK_MSG_CB_TYPE_ERR = 2;
        public const int OFFLINE_TASK_MSG_CB_TYPE_COMPLETE = 3;

        public const int DOWNLOAD_TASK_MSG_CB_TYPE_MSG = 1;
        public const int DOWNLOAD_TASK_MSG_CB_TYPE_ERR = 2;
        public const int DOWNLOAD_TASK_MSG_CB_TYPE_COMPLETE = 3;

        /// <summary>
        /// nType of FUNDownJsonCB, and the main message type of the upgrade task list request.
        /// </summary>
        public enum DOWNTYPE
        {
            DOWN_JSON_OBJ = 1,
            DOWN_JSON_TIMEOUT = 2,
            DOWN_JSON_ERR = 3,
            DOWN_JSON_14002 = 14002
        }

        /// <summary>
        /// Sub request types of NETCLIENT_JsonOpenDown; the reply type is the request type plus one.
        /// </summary>
        public enum WEBCLIENT_REQJSON_TYPE
        {
            WEBCLIENT_REQTASKLIST = 108
        }

        /// <summary>
        /// Main message types of NETCLIENT_JsonOpenDown for device data.
        /// </summary>
        public enum NETCLIENT_DeviceDownType
        {
            /// <summary>
            /// Value 2 is also DOWN_JSON_TIMEOUT and NETCLIENT_DOWN_STATUS_FAILED in other enums.
            /// The enums are separate types, so comparing across them needs a cast to int.
            /// </summary>
            NETCLIENT_DOWN_TYPE_ABNORMAL_OFFLINE = 2
        }

        /// <summary>
        /// nType of the JSON download callbacks.
        /// </summary>
        public enum NETCLIENT_DownStatus
        {
            NETCLIENT_DOWN_STATUS_DATA = 1,
            NETCLIENT_DOWN_STATUS_FAILED = 2,
            NETCLIENT_DOWN_STATUS_OVER = 3
        }

        /// <summary>
        /// nType of FUNDownMapTabCB: 2 the end, 3 an error that stops the download, 4 a marker.
        /// </summary>
        public enum UPDOWNTYPE
        {
            UPDOWN_OVER = 2,
            UPDOWN_STOP = 3,
            UPDOWN_DATA = 4
        }

        /// <summary>
        /// nMsg of the upload and upgrade message callbacks of an online upgrade.
        /// </summary>
        public enum FUNMsgCB_Error
        {
            /// <summary>
            /// MSGCB_UPLOADFILE_ERROR and MSGCB_PROMOTE_DEVTOCOMPLETED_ERROR share the value 1, so
            /// Enum.ToString or Enum.GetName on 1 may return either name. Compare values, not
            /// names.
            /// </summary>
            MSGCB_UPLOADFILE_ERROR = 1,
            MSGCB_PROMOTE_DEVTOCOMPLETED_ERROR = 1,
            MSGCB_PROMOTE_DEVTOCOMPLETED_SUCCESS = 2
        }

        public enum FUNMsgCB_Info
        {
            /// <summary>
            /// MSGCB_UPLOADFILE_PROGRESS and MSGCB_PROMOTE_DEVTOCOMPLETED_PROGRESS both hold 3, so
            /// a switch over FUNMsgCB_Info can list only one of them.
            /// </summary>
            MSGCB_UPLOADFILE_COMPLETED = 2,
            MSGCB_UPLOADFILE_PROGRESS = 3,
            MSGCB_PROMOTE_DEVTOCOMPLETED_PROGRESS = 3
        }

        /// <summary>
        /// nMsg of the message callback of a file upload to the server.
        /// </summary>
        public enum JT_MSG_TYPE
        {
            /// <summary>
            /// Same numbers as FUN_MSG_START_ERR and FUN_MSG_STOP_NORMAL, under upload names.
            /// </summary>
            E_CLIENT_MSG_ERROR = 1,
            E_CLIENT_MSG_STOP_TRANS = 2
        }

        /// <summary>
        /// nMsg of a parameter file upload (MSG_UL*) and nType of the offline task that applies it
        /// (MSG_SETTASK*), with the same codes as FUN_MSG_* and OFFLINE_TASK_MSG_CB_TYPE_*.
        /// </summary>
        public enum EMessage
        {
            /// <summary>
            /// The MSG_UL* and MSG_SETTASK* names reuse 1, 2 and 3 in one enum, so a switch over
            /// EMessage cannot list both groups: the compiler rejects duplicate case values.
            /// </summary>
            MSG_ULFILEERROR = 1,
            MSG_ULComplete = 2,
            MSG_ULStart = 3,
            MSG_SETTASKSUCCEED = 1,
            MSG_SETTASKFAILED = 2,
            MSG_SETTASKFINISH = 3
        }

        /// <summary>
        /// nMsg of the message callback of an online upgrade with a file on the server.
        /// </summary>
        public enum NETCLIENT_ONLINEUPGRADE_MSG
        {
            /// <summary>
            /// Values 1, 2 and 3 for fail, finish and progress, matching the FUNMsgCB_* numbers
            /// above.
            /// </summary>
            NOT_ONLINEUPGRADE_MSG_FAIL = 1,
            NOT_ONLINEUPGRADE_MSG_FINISH = 2,
            NOT_ONLINEUPGRADE_MSG_PROGRESS = 3
        }

        /// <summary>
        /// nType of FUNDownMapTabCB under the names the polygon page uses: the end, a message that
        /// stops the download, a marker, a line.
        /// </summary>
        public enum EnumMapKey
        {
            /// <summary>
            /// Names begin with underscores, and 3 is spelled _MESSGE. Code refers to these names
            /// exactly as written.
            /// </summary>
            _OVER = 2,
            _MESSGE = 3,
            _MARKER = 4,
            _LINE = 5
        }
    }
}
