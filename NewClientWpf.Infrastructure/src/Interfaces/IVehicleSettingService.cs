/*
 * Declares device configuration operations made of handle-based steps. Reading a configuration
 * opens a handle for a device, registers message and data callbacks, then starts, stops and closes
 * it. A parameter file goes through OpenDevParamFile and the upload methods. Among these,
 * GetDestFileName yields a server ID and a destination name, the same kinds of values
 * OpenSetDevCfg takes with a device. SetDevParam and QueryDevParam are single calls with
 * callbacks, and status subscription takes a user pointer and callback.
 */
using System;
using NewClientWpf.Apis;
using NewClientWpf.Data;

namespace NewClientWpf.Infrastructure.Interfaces
{
    public interface IVehicleSettingService
    {
        //
        //获取设备配置
        //

        int OpenGetDevCfg(ref int lpGetDevCfg, string szDevIDNO);

        int SetGetDCfgMsgCB(int lGetDevCfg, nint pUsr, NetApi.FUNMsgCB fUNMsgCB);

        int SetGetDCfgDataCB(int lGetDevCfg, nint pUsr, NetApi.FUNDataCB fUNDataCB);

        int StartGetDevCfg(int lGetDevCfg);

        int StopGetDevCfg(int lGetDevCfg);

        int CloseGetDevCfg(int lGetDevCfg);

        int SetDevParam(string szDevIDNO, nint pData, int len, Action successCallBack = null,
            Action failedCallBack = null);
        //
        //查询设备参数
        //

        int QueryDevParam(string szDevIDNO, Data_SvrQueryDevParam pData, int len, nint pUsr,
            NetApi.FUNMCMsgCB fUNMCMsgCB);


        int OpenDevParamFile(ref int lHandle, string szSrcFile);

        int SetUploadMsgCB(int lUploadHandle, nint pUsr, NetApi.FUNMsgCB FUNMsgCB);

        int StartUpload(int lUploadHandle);

        int StopUpload(int lUploadHandle);

        int CloseUpload(int lUploadHandle);

        int GetDestFileName(int lUploadHandle, ref int lpSvrID, nint pDestFile);


        int OpenSetDevCfg(ref int lpSetDevCfg, string szDevIDNO, int nSvrID, string szFile);

        int SetSetDCfgMsgCB(int lSetDevCfg, nint pUsr, NetApi.FUNMsgCB fUNMsgCB);

        int StartSetDevCfg(int lSetDevCfg);

        int StopSetDevCfg(int lSetDevCfg);

        int CloseSetDevCfg(int lSetDevCfg);


        int SetSubscribeStatusCallback(nint pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L);
        int SubscribeStatus(nint pUsr, NetApi.FUNMCMsgCB_L fUNMCMsgCB_L);
    }
}
