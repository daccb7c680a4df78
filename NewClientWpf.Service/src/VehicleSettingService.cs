/*
 * Passes device parameter and configuration calls straight to NetApi and returns its integer
 * result unchanged. Most methods form handle-based groups: parameter-file upload, setting a device
 * config, getting a device config, and device download. In each group, a handle is opened through
 * a ref argument, given callbacks, then started, stopped and closed. SetDevParam is the only
 * method that adds behavior, running one of two optional callbacks depending on the result.
 */
using System;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Service
{
    public class VehicleSettingService: IVehicleSettingService
    {
        /// <summary>
        /// This class keeps no reference to the delegates it passes on; keeping them alive while
        /// callbacks may arrive is up to the caller.
        /// </summary>
        public int QueryDevParam(string szDevIDNO, Data_SvrQueryDevParam pData, int len, IntPtr pUsr, NetApi.FUNMCMsgCB fUNMCMsgCB)
        {
            return NetApi.NETCLIENT_TaxiCmd_QueryDevParam(szDevIDNO, pData, len, pUsr, fUNMCMsgCB);
        }

        /// <summary>
        /// The upload handle is returned through lHandle; the other upload methods take this value.
        /// </summary>
        public int OpenDevParamFile(ref int lHandle, string szSrcFile)
        {
            return NetApi.NETCLIENT_ULOpenDevParamFile(ref lHandle, szSrcFile);
        }

        public int SetUploadMsgCB(int lUploadHandle, IntPtr pUsr, NetApi.FUNMsgCB FUNMsgCB)
        {
            return NetApi.NETCLIENT_ULSetUploadMsgCB(lUploadHandle, pUsr, FUNMsgCB);
        }

        public int StartUpload(int lUploadHandle)
        {
            return NetApi.NETCLIENT_ULStartUpload(lUploadHandle);
        }

        public int StopUpload(int lUploadHandle)
        {
            return NetApi.NETCLIENT_ULStopUpload(lUploadHandle);
        }

        public int CloseUpload(int lUploadHandle)
        {
            return NetApi.NETCLIENT_ULCloseUpload(lUploadHandle);
        }

        /// <summary>
        /// lpSvrID is filled through ref; pDestFile is a buffer pointer supplied by the caller.
        /// </summary>
        public int GetDestFileName(int lUploadHandle,ref int lpSvrID, IntPtr pDestFile)
        {
            return NetApi.NETCLIENT_ULGetDestFileName(lUploadHandle, ref lpSvrID, pDestFile);
        }

        /// <summary>
        /// Opens the set-config handle, returned through lpSetDevCfg, that the SetDCfg callback,
        /// start, stop and close methods below take.
        /// </summary>
        public int OpenSetDevCfg(ref int lpSetDevCfg, string szDevIDNO, int nSvrID, string szFile)
        {
            return NetApi.NETCLIENT_ULOpenSetDevCfg(ref lpSetDevCfg, szDevIDNO, nSvrID, szFile);
        }

        public int SetSetDCfgMsgCB(int lSetDevCfg, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB)
        {
            return NetApi.NETCLIENT_ULSetSetDCfgMsgCB(lSetDevCfg, pUsr, fUNMsgCB);
        }

        public int StartSetDevCfg(int lSetDevCfg)
        {
            return NetApi.NETCLIENT_ULStartSetDevCfg(lSetDevCfg);
        }

        public int StopSetDevCfg(int lSetDevCfg)
        {
            return NetApi.NETCLIENT_ULStopSetDevCfg(lSetDevCfg);
        }

        public int CloseSetDevCfg(int lSetDevCfg)
        {
            return NetApi.NETCLIENT_ULCloseSetDevCfg(lSetDevCfg);
        }

        /// <summary>
        /// Status subscription uses two entries: one registers the callback and the other
        /// subscribes; both take pUsr and a delegate, but no handle.
        /// </summary>
        public int SetSubscribeStatusCallback(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L)
        {
            return NetApi.NETCLIENT_TaxiCS_SetSubscribeStatusCallback(pUsr, fUNMCMsgCB_L);
        }

        public int SubscribeStatus(IntPtr pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L)
        {
            return NetApi.NETCLIENT_TaxiCS_SubscribeStatus(pUsr, fUNMCMsgCB_L);
        }

        /// <summary>
        /// The get-config handle filled through lpGetDevCfg takes a message callback and a data
        /// callback, and is then started, stopped and closed.
        /// </summary>
        public int OpenGetDevCfg(ref int lpGetDevCfg, string szDevIDNO)
        {
            return NetApi.NETCLIENT_DLOpenGetDevCfg(ref lpGetDevCfg, szDevIDNO);
        }

        public int SetGetDCfgMsgCB(int lGetDevCfg, IntPtr pUsr, NetApi.FUNMsgCB fUNMsgCB)
        {
            return NetApi.NETCLIENT_DLSetGetDCfgMsgCB(lGetDevCfg, pUsr, fUNMsgCB);
        }

        public int SetGetDCfgDataCB(int lGetDevCfg, IntPtr pUsr, NetApi.FUNDataCB fUNDataCB)
        {
            return NetApi.NETCLIENT_DLSetGetDCfgDataCB(lGetDevCfg, pUsr, fUNDataCB);
        }

        public int StartGetDevCfg(int lGetDevCfg)
        {
            return NetApi.NETCLIENT_DLStartGetDevCfg(lGetDevCfg);
        }

        public int StopGetDevCfg(int lGetDevCfg)
        {
            return NetApi.NETCLIENT_DLStopGetDevCfg(lGetDevCfg);
        }

        public int CloseGetDevCfg(int lGetDevCfg)
        {
            return NetApi.NETCLIENT_DLCloseGetDevCfg(lGetDevCfg);
        }

        /// <summary>
        /// Only 0 counts as success and runs successCallBack; any other code runs failedCallBack.
        /// Either callback may be null, and the code is returned after the callback in both cases.
        /// </summary>
        public int SetDevParam(string szDevIDNO, IntPtr pData, int len, Action successCallBack = null, Action failedCallBack = null)
        {
            int ret = 0;
            ret = NetApi.NETCLIENT_TaxiCmd_SetDevParam(szDevIDNO, pData, len);
            if (ret != 0)
            {
                if (failedCallBack != null)
                {
                    failedCallBack();
                }
            }
            else
            {
                if (successCallBack != null)
                {
                    successCallBack();
                }
            }
            return ret;
        }

        /// <summary>
        /// lpHandle receives the handle used by the other DevDownEx methods; StartDevDownEx passes
        /// nMgrType and nDevType unchanged.
        /// </summary>
        public int OpenDevDownEx(ref int lpHandle)
        {
            return NetApi.NETCLIENT_DEVOpenDevDownEx(ref lpHandle);
        }

        public int RegDevDownCBEx(int lHandle, IntPtr pUsr, NetApi.FUNDownDevCBEx fUNDownDevCBEx)
        {
            return NetApi.NETCLIENT_DEVRegDevDownCBEx(lHandle, pUsr, fUNDownDevCBEx);
        }

        public int StartDevDownEx(int lHandle, int nMgrType, int nDevType)
        {
            return NetApi.NETCLIENT_DEVStartDevDownEx(lHandle, nMgrType, nDevType);
        }

        public int StopDevDownEx(int lHandle)
        {
            return NetApi.NETCLIENT_DEVStopDevDownEx(lHandle);
        }

        public int CloseDevDownEx(int lHandle)
        {
            return NetApi.NETCLIENT_DEVCloseDevDownEx(lHandle);
        }

        /// <summary>
        /// When the second argument is omitted, true is passed.
        /// </summary>
        public int SetCharEx(int lHandle, bool bUtf8 = true)
        {
            return NetApi.NETCLIENT_DEVSetCharEx(lHandle, bUtf8);
        }
    }
}
