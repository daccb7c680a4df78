/*
 * Forwards media operations to native interop classes and hands back their integer status codes.
 * Three APIs are covered: MediaNetLIB for server file search, file download, playback download,
 * broadcast, real-time audio, talkback, snapshot and transparent queries; AviPlayerApi and
 * AvPlayerApi for local file playback. The class keeps no state of its own, so every session lives
 * in an int handle. An Open call fills that handle through a ref parameter, and the caller passes
 * it to the callback, start, stop and close calls that follow. Only the two time-range methods and
 * StopServerSearch do more than pass arguments through.
 */
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Has no fields, so one instance can be shared freely. Every handle, callback delegate and
    /// unmanaged buffer belongs to the caller, who must close what it opens.
    /// </summary>
    public class MediaNetService : IMediaNetService
    {
        /// <summary>
        /// The delegate goes straight to native code and is not stored here. The caller must keep a
        /// reference to it for as long as the search handle can raise file events; otherwise the
        /// garbage collector may reclaim it.
        /// </summary>
        public int SFSetSearchFileCB(int searchHandel, IntPtr userIntPtr, FUNFileCB fUNFileCB)
        {
            return MediaNetLIB.NETMEDIA_SFSetSearchFileCB(searchHandel, userIntPtr, fUNFileCB);
        }

        /// <summary>
        /// Calls the same native start function as the richer overloads but always passes 0 as the
        /// trailing argument. Callers who need a different value for it must use another method.
        /// </summary>
        public int SFStartSearchFile(int searchHandel, int year, int month, int day, int recType, int chn, int beginSec, int endSec)
        {
            return MediaNetLIB.NETMEDIA_SFStartSearchFile(searchHandel, year, month, day, recType, chn, beginSec, endSec,0);
        }

        /// <summary>
        /// Same search as SFStartSearchFile, with a disk type and an alarm type added; all ten
        /// values are passed in order with nothing fixed.
        /// </summary>
        public int SFStartSearchFileOnDisk(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn,
            int nBegTime, int nEndTime, int nDiskType, int nAlarmType)
        {
            return MediaNetLIB.NETMEDIA_SFStartSearchFileOnDisk(lSearchHandle,nYear, nMonth, nDay, nRecType,nChn,nBegTime,nEndTime,nDiskType,nAlarmType);
        }

        /// <summary>
        /// nAlarmType defaults to 0, so callers that omit it get the same trailing value that
        /// SFStartSearchFile hard-codes. The three byte flags and the 64-bit alarm mask go through
        /// unchanged.
        /// </summary>
        public int SFStartSearchFile1078(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, ulong lluAlarm,
			byte ucRecType, byte ucStreamType, byte ucStorageType, int nAlarmType = 0)
        {
            return MediaNetLIB.NETMEDIA_SFStartSearchFile1078(lSearchHandle, nYear, nMonth, nDay, nRecType, nChn, nBegTime, nEndTime, lluAlarm,
            ucRecType, ucStreamType, ucStorageType, nAlarmType);
        }

        /// <summary>
        /// searchHandel is written by native code through the ref. The value it receives is the
        /// handle that SFSetSearchFileCB, SFSetSearchMsgCB, the SFStartSearchFile variants and
        /// StopServerSearch expect.
        /// </summary>
        public int SFOpenSrchFile(ref int searchHandel, string devID, int locationType, int fileType)
        {
            return MediaNetLIB.NETMEDIA_SFOpenSrchFile(ref searchHandel, devID, locationType, fileType);
        }

        /// <summary>
        /// Same as SFOpenSrchFile, with one more download-type argument.
        /// </summary>
        public int SFOpenSrchFileEx(ref int searchHandel, string devID, int locationType, int fileType, int iDownType)
        {
            return MediaNetLIB.NETMEDIA_SFOpenSrchFileEx(ref searchHandel, devID, locationType, fileType, iDownType);
        }

        /// <summary>
        /// The request struct goes by ref together with an explicit buffer size. lpHandle receives
        /// a handle for the task operation, and pfnDownData must stay referenced by the caller
        /// while results can arrive.
        /// </summary>
        public int SFMCGetFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_QUERY_REQ pDevFtpGetTask1078, uint bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle)
        {
            return MediaNetLIB.NETCLIENT_MCGetFtpTask1078(ref pDevFtpGetTask1078, bufferSize, pUsr, pfnDownData, ref lpHandle);
        }

        /// <summary>
        /// If the caller does not override them, ucVersion and ucRunNow both default to 1. Unlike
        /// the query, delete and update calls, this one passes no buffer size.
        /// </summary>
        public int SFMCAddFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_ITEM pDevFtpAddTask1078, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle, byte ucVersion = 1, byte ucRunNow = 1)
        {
            return MediaNetLIB.NETCLIENT_MCAddFtpTask1078(ref pDevFtpAddTask1078, pUsr, pfnDownData, ref lpHandle, ucVersion, ucRunNow);
        }

        /// <summary>
        /// Follows the same pattern as SFMCGetFtpTask1078: a request struct by ref, its size, a
        /// user pointer, a data callback and a ref handle.
        /// </summary>
        public int SFMCDelFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_DEL_REQ pDevFtpDelTask1078, uint bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle)
        {
            return MediaNetLIB.NETCLIENT_MCDelFtpTask1078(ref pDevFtpDelTask1078, bufferSize, pUsr, pfnDownData, ref lpHandle);
        }
        /// <summary>
        /// Follows the same argument pattern as the delete call, but with a control request struct.
        /// </summary>
        public int SFMCUpdataFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_CONTROL_REQ pDevFtpUpataTask1078, uint bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle)
        {
            return MediaNetLIB.NETCLIENT_MCUpdataFtpTask1078(ref pDevFtpUpataTask1078, bufferSize, pUsr, pfnDownData, ref lpHandle);
        }

        /// <summary>
        /// Registers a message callback on an open search handle. As with the file callback, the
        /// caller keeps the delegate alive.
        /// </summary>
        public int SFSetSearchMsgCB(int searchHandel, IntPtr userIntPtr, FUNMsgCBTwo fUNMsgCBTwo)
        {
            return MediaNetLIB.NETMEDIA_SFSetSearchMsgCB(searchHandel, userIntPtr, fUNMsgCBTwo);
        }

        /// <summary>
        /// Ends a search session in two native steps. A handle of 0 is treated as not open: no
        /// native call is made and -1 comes back.
        /// </summary>
        public int StopServerSearch(int searchHandel)
        {
            int result = -1;
            if (0 != searchHandel)
            {
                // The search is stopped before the handle is closed. Only the close result is
                // returned; the stop result is discarded.
                MediaNetLIB.NETMEDIA_SFStopSearchFile(searchHandel);
                result = MediaNetLIB.NETMEDIA_SFCloseSearchFile(searchHandel);
                // The handle is passed by value, so this clears only the local copy. Callers that
                // store the handle must reset their own variable after calling.
                searchHandel = 0;
            }
            return result;
        }

        /// <summary>
        /// Fills handle through the ref. The download-file calls below expect this handle.
        /// </summary>
        public int DFOpenDownFile(ref int handle, int nAttribute)
        {
            return MediaNetLIB.NETMEDIA_DFOpenDownFile(ref handle, nAttribute);
        }
        /// <summary>
        /// Message callback for a download handle; the caller keeps the delegate alive.
        /// </summary>
        public int DFSetDFileMsgCB(int handel, IntPtr userPtr, FUNMsgCBTwo callBack)
        {
            return MediaNetLIB.NETMEDIA_DFSetDFileMsgCB(handel, userPtr, callBack);
        }

        /// <summary>
        /// filePtr is passed through as a raw pointer, so the memory it refers to must stay valid
        /// for the duration of the call. filePath is the local destination.
        /// </summary>
        public int DFStartDownFile(int handel, IntPtr filePtr, string filePath)
        {
            return MediaNetLIB.NETMEDIA_DFStartDownFile(handel, filePtr, filePath);
        }
        /// <summary>
        /// Same as DFStartDownFile, with one more download-type argument.
        /// </summary>
        public int DFStartDownFileEx(int handel, IntPtr filePtr, string filePath, int iDownType)
        {
            return MediaNetLIB.NETMEDIA_DFStartDownFileEx(handel, filePtr, filePath, iDownType);
        }
        /// <summary>
        /// Releases the download handle, after which it must not be passed to the other DF calls.
        /// </summary>
        public int DFCloseDownFile(int handel)
        {
            return MediaNetLIB.NETMEDIA_DFCloseDownFile(handel);
        }
        /// <summary>
        /// Stops the transfer but leaves the handle open for DFCloseDownFile.
        /// </summary>
        public int DFStopDownFile(int handel)
        {
            return MediaNetLIB.NETMEDIA_DFStopDownFile(handel);
        }

        /// <summary>
        /// Fills handle through the ref. PBStartDown, PBStartDownDat, PBStopDown and
        /// PBClosePlayback expect that handle.
        /// </summary>
        public int PBOpenPlayBack(ref int handel)
        {
            return MediaNetLIB.NETMEDIA_PBOpenPlayBack(ref handel);
        }

        /// <summary>
        /// Registers the message callback for a playback handle; the delegate must outlive the
        /// handle.
        /// </summary>
        public int PBSetPlayMsgCallBack(int handel, IntPtr userPtr, FUNRealMsgCB callBack)
        {
            return MediaNetLIB.NETMEDIA_PBSetPlayMsgCallBack(handel, userPtr, callBack);
        }

        /// <summary>
        /// Downloads a time slice of a remote file through the playback handle. The begin and end
        /// values, the channel and the I-frame flag are passed unchanged. bResumeDown defaults to
        /// true.
        /// </summary>
        public int PBStartDown(int handel, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, string pSaveFile, bool bResumeDown = true)
        {
            return MediaNetLIB.NETMEDIA_PBStartDown(handel, pFile, nPlayChannel,
                nBegMinSecond, nEndMinSecond, bPlayOnlyIFrame, pSaveFile, bResumeDown);
        }
        /// <summary>
        /// Same arguments as PBStartDown, forwarded to the Dat variant of the native call.
        /// </summary>
        public int PBStartDownDat(int handel, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, string pSaveFile, bool bResumeDown = true)
        {
            return MediaNetLIB.NETMEDIA_PBStartDownDat(handel, pFile, nPlayChannel,
                nBegMinSecond, nEndMinSecond, bPlayOnlyIFrame, pSaveFile, bResumeDown);
        }
        public int PBStopDown(int handel)
        {
            return MediaNetLIB.NETMEDIA_PBStopDown(handel);
        }
        public int PBStopDownDat(int handel)
        {
            return 0;
        }

        /// <summary>
        /// Closes a handle obtained from PBOpenPlayBack.
        /// </summary>
        public int PBClosePlayback(int lPlaybackHandle)
        {
            return MediaNetLIB.NETMEDIA_PBClosePlayback(lPlaybackHandle);
        }

        /// <summary>
        /// Fills the broadcast handle through the ref. The BC methods below set its server,
        /// callback and devices, then start, stop and close it.
        /// </summary>
        public int BCOpenBroadcast(ref int lpBroadcastHandle)
        {
            return MediaNetLIB.NETMEDIA_BCOpenBroadcast(ref lpBroadcastHandle);
        }

        /// <summary>
        /// The port is a ushort, so it is limited to 0 to 65535. The address, port and session are
        /// passed to native code as given.
        /// </summary>
        public int BCSetRealServer(int lBroadcastHandle, string szIP, ushort usPort, string szSession)
        {
            return MediaNetLIB.NETMEDIA_BCSetRealServer(lBroadcastHandle, szIP, usPort, szSession);
        }

        public int BCSetBroadcastMsgCallBack(int lBroadcastHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB)
        {
            return MediaNetLIB.NETMEDIA_BCSetBroadcastMsgCallBack(lBroadcastHandle, pUsr, fUNRealMsgCB);
        }

        public int BCStartBroadcast(int lBroadcastHandle)
        {
            return MediaNetLIB.NETMEDIA_BCStartBroadcast(lBroadcastHandle);
        }

        public int BCStopBroadcast(int lBroadcastHandle)
        {
            return MediaNetLIB.NETMEDIA_BCStopBroadcast(lBroadcastHandle);
        }

        /// <summary>
        /// Adds one device ID and channel pair to the broadcast. BCDelDevice takes the same pair to
        /// remove it.
        /// </summary>
        public int BCAddDevice(int lBroadcastHandle, string szDevIDNO, int nChn)
        {
            return MediaNetLIB.NETMEDIA_BCAddDevice(lBroadcastHandle, szDevIDNO, nChn);
        }

        public int BCDelDevice(int lBroadcastHandle, string szDevIDNO, int nChn)
        {
            return MediaNetLIB.NETMEDIA_BCDelDevice(lBroadcastHandle, szDevIDNO, nChn);
        }

        /// <summary>
        /// Releases the broadcast handle, after which it must not be used again.
        /// </summary>
        public int BCCloseBroadcast(int lBroadcastHandle)
        {
            return MediaNetLIB.NETMEDIA_BCCloseBroadcast(lBroadcastHandle);
        }

        /// <summary>
        /// Unlike most other Open calls, this one takes its handle as the last parameter. The
        /// device, channel, mode, connection mode and transmit flag are all fixed when it is
        /// opened.
        /// </summary>
        public int RAOpenRealAudio(string szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref int lpRealHandle)
        {
            return MediaNetLIB.NETMEDIA_RAOpenRealAudio(szDevIDNO, nChn, nMode, nCntMode, bTransmit, ref lpRealHandle);
        }

        public int RASetRealServer(int lRealHandle, string szIP, ushort usPort, string szSession)
        {
            return MediaNetLIB.NETMEDIA_RASetRealServer(lRealHandle, szIP, usPort, szSession);
        }

        public int RASetRAudioMsgCallBack(int lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB)
        {
            return MediaNetLIB.NETMEDIA_RASetRAudioMsgCallBack(lRealHandle, pUsr, fUNRealMsgCB);
        }

        public int RAStartRealAudio(int lRealHandle)
        {
            return MediaNetLIB.NETMEDIA_RAStartRealAudio(lRealHandle);
        }

        public int RAStopRealAudio(int lRealHandle)
        {
            return MediaNetLIB.NETMEDIA_RAStopRealAudio(lRealHandle);
        }

        /// <summary>
        /// lPlay is an int passed straight through; this wrapper adds no range check.
        /// </summary>
        public int RAPlaySound(int lRealHandle, int lPlay)
        {
            return MediaNetLIB.NETMEDIA_RAPlaySound(lRealHandle, lPlay);
        }

        /// <summary>
        /// The volume is a ushort, so values above 65535 cannot reach native code through this
        /// method.
        /// </summary>
        public int RASetVolume(int lRealHandle, ushort wVolume)
        {
            return MediaNetLIB.NETMEDIA_RASetVolume(lRealHandle, wVolume);
        }

        public int RACloseRealAudio(int lRealHandle)
        {
            return MediaNetLIB.NETMEDIA_RACloseRealAudio(lRealHandle);
        }

        /// <summary>
        /// The talkback handle comes back through the last parameter, as with RAOpenRealAudio.
        /// Server, callback and codec are set on it before TBStartTalkback.
        /// </summary>
        public int TBOpenTalkback(string szDevIDNO, int nChn, int nCntMode, ref int lpTalkbackHandle)
        {
            return MediaNetLIB.NETMEDIA_TBOpenTalkback(szDevIDNO, nChn, nCntMode, ref lpTalkbackHandle);
        }

        public int TBSetRealServer(int lTalkbackHandle, string szIP, ushort usPort, string szSession)
        {
            return MediaNetLIB.NETMEDIA_TBSetRealServer(lTalkbackHandle, szIP, usPort, szSession);
        }

        public int TBSetTalkbackMsgCallBack(int lTalkbackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB)
        {
            return MediaNetLIB.NETMEDIA_TBSetTalkbackMsgCallBack(lTalkbackHandle, pUsr, fUNRealMsgCB);
        }

        /// <summary>
        /// nAudioCodec is forwarded unchanged; this wrapper checks nothing.
        /// </summary>
        public int TBSetTalkbackAudioCodec(int lTalkbackHandle, int nAudioCodec)
        {
            return MediaNetLIB.NETMEDIA_TBSetTalkbackAudioCodec(lTalkbackHandle, nAudioCodec);
        }

        public int TBStartTalkback(int lTalkbackHandle)
        {
            return MediaNetLIB.NETMEDIA_TBStartTalkback(lTalkbackHandle);
        }

        public int TBStopTalkback(int lTalkbackHandle)
        {
            return MediaNetLIB.NETMEDIA_TBStopTalkback(lTalkbackHandle);
        }

        public int TBPlaySound(int lTalkbackHandle, int lPlay)
        {
            return MediaNetLIB.NETMEDIA_TBPlaySound(lTalkbackHandle, lPlay);
        }

        public int TBSetVolume(int lTalkbackHandle, ushort wVolume)
        {
            return MediaNetLIB.NETMEDIA_TBSetVolume(lTalkbackHandle, wVolume);
        }

        public int TBCloseTalkback(int lTalkbackHandle)
        {
            return MediaNetLIB.NETMEDIA_TBCloseTalkback(lTalkbackHandle);
        }

        /// <summary>
        /// The snapshot handle comes first here, then the device ID and channel. Message and data
        /// callbacks are set on the handle before StartSnapshot.
        /// </summary>
        public int OpenSnapshot(ref int lpSnapshot, string szDevIDNO, int nChn)
        {
            return MediaNetLIB.NETMEDIA_SNOpenSnapshot(ref lpSnapshot, szDevIDNO, nChn);
        }

        public int SetSnapMsgCB(int lSnapshotHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB)
        {
            return MediaNetLIB.NETMEDIA_SNSetSnapMsgCB(lSnapshotHandle, pUsr, fUNMsgCB);
        }

        /// <summary>
        /// The data callback receives the snapshot payload from native code; the delegate must stay
        /// referenced until CloseSnapshot.
        /// </summary>
        public int SetSnapDataCB(int lSnapshotHandle, IntPtr pUsr, FUNDataCB fUNDataCB)
        {
            return MediaNetLIB.NETMEDIA_SNSetSnapDataCB(lSnapshotHandle, pUsr, fUNDataCB);
        }

        public int StartSnapshot(int lSnapshotHandle)
        {
            return MediaNetLIB.NETMEDIA_SNStartSnapshot(lSnapshotHandle);
        }

        public int StopSnapshot(int lSnapshotHandle)
        {
            return MediaNetLIB.NETMEDIA_SNStopSnapshot(lSnapshotHandle);
        }

        public int CloseSnapshot(int lSnapshotHandle)
        {
            return MediaNetLIB.NETMEDIA_SNCloseSnapshot(lSnapshotHandle);
        }

        /// <summary>
        /// Opens a transparent-query handle for one device. The callbacks and QTSendTranData use
        /// that handle before it is stopped and closed.
        /// </summary>
        public int OpenQueryTransparent(ref int lpQueryTransparent, string szDevIDNO)
        {
            return MediaNetLIB.NETMEDIA_QTOpenQueryTransparent(ref lpQueryTransparent, szDevIDNO);
        }

        public int QTStopQueryTransparent(int lQueryTransparent)
        {
            return MediaNetLIB.NETMEDIA_QTStopQueryTransparent(lQueryTransparent);
        }

        public int QTCloseQueryTransparent(int lQueryTransparent)
        {
            return MediaNetLIB.NETMEDIA_QTCloseQueryTransparent(lQueryTransparent);
        }

        /// <summary>
        /// Paired with AVI_PLAYER_Uninit; the other AVI_PLAYER calls operate on handles opened
        /// between the two.
        /// </summary>
        public int AVI_PLAYER_Init()
        {
            return AviPlayerApi.AVI_PLAYER_Init();
        }

        public int AVI_PLAYER_Uninit()
        {
            return AviPlayerApi.AVI_PLAYER_Uninit();
        }

        /// <summary>
        /// Path and password are raw pointers here, unlike AV_PLAYER_Open, which takes strings. The
        /// caller must marshal them and keep them valid for the call. hwnd is passed as an int.
        /// </summary>
        public int AVI_PLAYER_Open(ref int pHandle, IntPtr szFilePath, IntPtr szPwd, int hwnd)
        {
            return AviPlayerApi.AVI_PLAYER_Open(ref pHandle, szFilePath, szPwd, hwnd);
        }

        /// <summary>
        /// Hands native code two unmanaged SYSTEMTIME buffers created from zeroed structs, then
        /// reads them back and converts them to DateTime.
        /// </summary>
        public int AVI_PLAYER_GetTimeRange(int pHandle, ref DateTime pBeginTime, ref DateTime pEndTime)
        {
            var szTempBeginTime = new SYSTEMTIME();
            var szTempEndTime = new SYSTEMTIME();
            var bPtr = CommonHelper.GetStructPtr(szTempBeginTime);
            var ePtr = CommonHelper.GetStructPtr(szTempEndTime);
            var result = AviPlayerApi.AVI_PLAYER_GetTimeRange(pHandle, bPtr, ePtr);
            // This API signals success with 1, whereas AV_PLAYER_GetTimeRange uses 0. On any other
            // result the ref arguments keep the values the caller passed in.
            if (1 == result)
            {
                pBeginTime = bPtr.IntPtrToStruct<SYSTEMTIME>().ToDt();
                pEndTime = ePtr.IntPtrToStruct<SYSTEMTIME>().ToDt();
            }
            return result;
        }

        /// <summary>
        /// The position is an unsigned millisecond count, for example 90000 for one and a half
        /// minutes.
        /// </summary>
        public int AVI_PLAYER_SetPlayTime(int pHandle, uint uMilliSeconds)
        {
            return AviPlayerApi.AVI_PLAYER_SetPlayTime(pHandle, uMilliSeconds);
        }

        public int AVI_PLAYER_GetPlayTime(int pHandle, ref uint uMilliSeconds)
        {
            return AviPlayerApi.AVI_PLAYER_GetPlayTime(pHandle, ref uMilliSeconds);
        }

        public int AVI_PLAYER_SetVolume(int pHandle, int volume)
        {
            return AviPlayerApi.AVI_PLAYER_SetVolume(pHandle, volume);
        }

        public int AVI_PLAYER_GetVolume(int pHandle, ref int volume)
        {
            return AviPlayerApi.AVI_PLAYER_GetVolume(pHandle, ref volume);
        }

        public int AVI_PLAYER_Play(int pHandle)
        {
            return AviPlayerApi.AVI_PLAYER_Play(pHandle);
        }

        /// <summary>
        /// pause is an int flag passed unchanged to native code.
        /// </summary>
        public int AVI_PLAYER_Pause(int pHandle, int pause)
        {
            return AviPlayerApi.AVI_PLAYER_Pause(pHandle, pause);
        }

        public int AVI_PLAYER_Stop(int pHandle)
        {
            return AviPlayerApi.AVI_PLAYER_Stop(pHandle);
        }

        public int AVI_PLAYER_Close(int pHandle)
        {
            return AviPlayerApi.AVI_PLAYER_Close(pHandle);
        }

        /// <summary>
        /// The output path is a raw pointer, as in AVI_PLAYER_Open, so the caller owns the
        /// marshalled string.
        /// </summary>
        public int AVI_PLAYER_GetFirstFrameBmp(int pHandle, IntPtr szFilePath)
        {
            return AviPlayerApi.AVI_PLAYER_GetFirstFrameBmp(pHandle, szFilePath);
        }

        public int QTSetQueryTransparentMsgCB(int lQueryTransparent, IntPtr pUsr, FUNMsgCB fUNMsgCB)
        {
            return MediaNetLIB.NETMEDIA_QTSetQueryTransparentMsgCB(lQueryTransparent, pUsr, fUNMsgCB);
        }

        /// <summary>
        /// Registers the data callback that receives query replies; the delegate must outlive the
        /// query handle.
        /// </summary>
        public int QTSetQueryTransparentDataCB(int lQueryTransparent, IntPtr pUsr, FUNQueryDataCB fUNQueryDataCB)
        {
            return MediaNetLIB.NETMEDIA_QTSetQueryTransparentDataCB(lQueryTransparent, pUsr, fUNQueryDataCB);
        }

        /// <summary>
        /// Sends the string through the open transparent-query handle, marshalled by the interop
        /// declaration.
        /// </summary>
        public int QTSendTranData(int lQueryTransparent, string szTranData)
        {
            return MediaNetLIB.NETMEDIA_QTSendTranData(lQueryTransparent, szTranData);
        }

        /// <summary>
        /// Paired with AV_PLAYER_Uninit, bracketing the AvPlayerApi handles in the same way as the
        /// AVI pair.
        /// </summary>
        public int AV_PLAYER_Init()
        {
            return AvPlayerApi.AV_PLAYER_Init();
        }

        public int AV_PLAYER_Uninit()
        {
            return AvPlayerApi.AV_PLAYER_Uninit();
        }

        /// <summary>
        /// Takes managed strings and leaves their marshalling to the interop declaration, unlike
        /// the AVI variant.
        /// </summary>
        public int AV_PLAYER_Open(ref int pHandle, string szFilePath, string szPwd, int hwnd)
        {
            return AvPlayerApi.AV_PLAYER_Open(ref pHandle, szFilePath, szPwd, hwnd);
        }

        /// <summary>
        /// Uses the same buffer-and-convert steps as AVI_PLAYER_GetTimeRange, but against
        /// AvPlayerApi.
        /// </summary>
        public int AV_PLAYER_GetTimeRange(int pHandle, ref DateTime pBeginTime, ref DateTime pEndTime)
        {
            var szTempBeginTime = new SYSTEMTIME();
            var szTempEndTime = new SYSTEMTIME();
            var bPtr = CommonHelper.GetStructPtr(szTempBeginTime);
            var ePtr = CommonHelper.GetStructPtr(szTempEndTime);
            var result = AvPlayerApi.AV_PLAYER_GetTimeRange(pHandle, bPtr, ePtr);
            // Here 0 means success. Any nonzero result leaves the caller's DateTime values
            // untouched.
            if (0 == result)
            {
                pBeginTime = bPtr.IntPtrToStruct<SYSTEMTIME>().ToDt();
                pEndTime = ePtr.IntPtrToStruct<SYSTEMTIME>().ToDt();
            }
            return result;
        }

        public int AV_PLAYER_SetPlayTime(int pHandle, uint uMilliSeconds)
        {
            return AvPlayerApi.AV_PLAYER_SetPlayTime(pHandle, uMilliSeconds);
        }

        public int AV_PLAYER_GetPlayTime(int pHandle, ref uint uMilliSeconds)
        {
            return AvPlayerApi.AV_PLAYER_GetPlayTime(pHandle, ref uMilliSeconds);
        }

        /// <summary>
        /// Sound is opened with its own ref handle, which AV_PLAYER_CloseSound later releases.
        /// </summary>
        public int AV_PLAYER_OpenSound(ref int pHandle)
        {
            return AvPlayerApi.AV_PLAYER_OpenSound(ref pHandle);
        }

        public int AV_PLAYER_CloseSound(int pHandle)
        {
            return AvPlayerApi.AV_PLAYER_CloseSound(pHandle);
        }

        public int AV_PLAYER_SetVolume(int pHandle, int volume)
        {
            return AvPlayerApi.AV_PLAYER_SetVolume(pHandle, volume);
        }

        public int AV_PLAYER_GetVolume(int pHandle, ref int volume)
        {
            return AvPlayerApi.AV_PLAYER_GetVolume(pHandle, ref volume);
        }

        /// <summary>
        /// Takes a player handle and no size, so the new size comes from the window the handle was
        /// opened with.
        /// </summary>
        public int AV_PLAYER_ResizeVideoWnd(int handle)
        {
            return AvPlayerApi.AV_PLAYER_ResizeVideoWnd(handle);
        }

        public int AV_PLAYER_Play(int pHandle)
        {
            return AvPlayerApi.AV_PLAYER_Play(pHandle);
        }

        public int AV_PLAYER_Pause(int pHandle, int pause)
        {
            return AvPlayerApi.AV_PLAYER_Pause(pHandle, pause);
        }

        public int AV_PLAYER_Stop(int pHandle)
        {
            return AvPlayerApi.AV_PLAYER_Stop(pHandle);
        }

        public int AV_PLAYER_Close(int pHandle)
        {
            return AvPlayerApi.AV_PLAYER_Close(pHandle);
        }

        public int AV_PLAYER_GetFirstFrameBmp(int pHandle, string szFilePath)
        {
            return AvPlayerApi.AV_PLAYER_GetFirstFrameBmp(pHandle, szFilePath);
        }

        /// <summary>
        /// playState is written by native code through the ref; the returned int is only the call's
        /// status.
        /// </summary>
        public int AV_PLAYER_GetPlayState(int pHandle, ref int playState)
        {
            return AvPlayerApi.AV_PLAYER_GetPlayState(pHandle, ref playState);
        }
    }
}
