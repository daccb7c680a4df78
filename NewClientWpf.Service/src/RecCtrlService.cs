using System;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Search of the local recordings through librecctrl; every method returns the native code.
    /// </summary>
    public class RecCtrlService : IRecCtrlService
    {
        public int StopLocalSearch(int handle)
        {
            return RecCtrlApiLib.RECCTRL_StopLocalSearch(handle);
        }

        public int OpenLocalSearchHandle(ref int handle)
        {
            return RecCtrlApiLib.RECCTRL_OpenLocalSearch(ref handle);
        }

        public int SetLocalSearchMsgCB(int handle, IntPtr userHandle, FUNSearchMsgCB fUNSearchMsgCB)
        {
            return RecCtrlApiLib.RECCTRL_SetLocalSearchMsgCB(handle, userHandle, fUNSearchMsgCB);
        }

        public int SetLocalSearchDataCB(int handle, IntPtr userHandle, FUNSearchData fUNSearchData)
        {
            return RecCtrlApiLib.RECCTRL_SetLocalSearchDataCB(handle, userHandle, fUNSearchData);
        }

        public int StartLocalSearch(int localHandle, string devID, int chn, int year, int month, int day, int beginSec,
            int endSec, int recType)
        {
            return RecCtrlApiLib.RECCTRL_StartLocalSearch(localHandle, devID, chn, year, month, day, beginSec, endSec, recType);
        }
    }
}
