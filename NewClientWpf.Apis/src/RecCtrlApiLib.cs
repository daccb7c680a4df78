using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Static P/Invoke surface over librecctrl.dll, the native library that writes the local
    /// recordings of live video and manages the disks they go to (settings in recctrl.ini and
    /// diskmgr.ini under the user's configuration folder). A recording follows Open, SetRecMsgCB,
    /// InputRecData for every frame, Close; a local search follows Open, Set callbacks, Start,
    /// Stop. Delegates passed in must stay referenced until their handle is closed.
    /// </summary>
    public class RecCtrlApiLib
    {
        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_Initialize")]
        public static extern int RECCTRL_Initialize(IntPtr hDecHandle, string szRecPath, bool bRecServer, string szSvrPath, bool bAutoRec);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_UnInitialize")]
        public static extern int RECCTRL_UnInitialize();

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_SetRecSplitTime")]
        public static extern int RECCTRL_SetRecSplitTime(int nMinute);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_OpenRecHandle")]
        public static extern int RECCTRL_OpenRecHandle(string szDevName, int nDevID, int nChn, int nRecType, ref int lpRecHandle, int nFileLen);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_SetRecMsgCB")]
        public static extern int RECCTRL_SetRecMsgCB(int lRecHandle, IntPtr pUsr, FUNRecMsgCB fUNRecMsgCB);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_SetOutputFormat")]
        public static extern int RECCTRL_SetOutputFormat(int lRecHandle, string szFormat);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_InputRecData")]
        public static extern int RECCTRL_InputRecData(int lRecHandle, IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_CloseRecHandle")]
        public static extern int RECCTRL_CloseRecHandle(int lRecHandle);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_OpenLocalSearch")]
        public static extern int RECCTRL_OpenLocalSearch(ref int lpSearchHandle);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_SetLocalSearchMsgCB")]
        public static extern int RECCTRL_SetLocalSearchMsgCB(int lSearchHandle, IntPtr pUsr, FUNSearchMsgCB fUNSearchMsgCB);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_SetLocalSearchDataCB")]
        public static extern int RECCTRL_SetLocalSearchDataCB(int lSearchHandle, IntPtr pUsr, FUNSearchData fUNSearchData);

        /// <summary>
        /// beginSec and endSec are seconds of the day given by year, month and day.
        /// </summary>
        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_StartLocalSearch")]
        public static extern int RECCTRL_StartLocalSearch(int lSearchHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] string szDevIDNO,
                                                          int nChn, int nYear, int nMonth, int nDay, int nBegSecond, int nEndSecond, int nRecType);

        [DllImport("librecctrl.dll", EntryPoint = "RECCTRL_StopLocalSearch")]
        public static extern int RECCTRL_StopLocalSearch(int lSearchHandle);

        [DllImport("librecctrl.dll", EntryPoint = "DISKMGR_SetReservedSpace")]
        public static extern int DISKMGR_SetReservedSpace(int nReservedMB);

        /// <summary>
        /// 1 overwrites the oldest recordings when the disks are full, 0 stops recording.
        /// </summary>
        [DllImport("librecctrl.dll", EntryPoint = "DISKMGR_SetDiskNoSpaceOperateType")]
        public static extern int DISKMGR_SetDiskNoSpaceOperateType(int nType);

        /// <summary>
        /// cDisk is the drive letter; it marshals as one ANSI byte.
        /// </summary>
        [DllImport("librecctrl.dll", EntryPoint = "DISKMGR_SetDiskWrite")]
        public static extern int DISKMGR_SetDiskWrite(char cDisk, bool bWrite);
    }
}
