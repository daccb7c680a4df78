using static NewClientWpf.Apis.MediaNetLIB;
using FUNDownDataCB = NewClientWpf.Apis.NetApi.FUNDownDataCB;
using System;

namespace NewClientWpf.Infrastructure.Interfaces
{
    /// <summary>
    /// Most media features follow the same order: open to get a handle, set the server and
    /// callbacks, start, stop, then close. Each close method notes that callbacks stop only after
    /// it returns.
    /// </summary>
    public interface IMediaNetService
    {
        /// <summary>
        /// 关闭搜索设备
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <returns></returns>
        int StopServerSearch(int searchHandel);

        /// <summary>
        /// 打开录像搜索
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <param name="devID"></param>
        /// <param name="locationType"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        int SFOpenSrchFile(ref int searchHandel, string devID, int locationType, int fileType);

        /// <summary>
        /// 打开录像搜索
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <param name="devID"></param>
        /// <param name="locationType"></param>
        /// <param name="fileType"></param>
        /// <param name="iDownType"></param>
        /// <returns></returns>
        int SFOpenSrchFileEx(ref int searchHandel, string devID, int locationType, int fileType, int iDownType);

        /// <summary>
        /// 设置录像搜索消息事件\r\n
        /// 备注: 在文件个数达到设备最大可搜索数量时也会向该回调报告
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <param name="userIntPtr"></param>
        /// <param name="fUNMsgCBTwo"></param>
        /// <returns></returns>
        int SFSetSearchMsgCB(int searchHandel, IntPtr userIntPtr, FUNMsgCBTwo fUNMsgCBTwo);

        /// <summary>
        /// 设置录像搜索结果回调事件
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <param name="userIntPtr"></param>
        /// <param name="fUNFileCB"></param>
        /// <returns></returns>
        int SFSetSearchFileCB(int searchHandel, IntPtr userIntPtr, FUNFileCB fUNFileCB);

        /// <summary>
        /// **启动服务端录像搜索**
        /// </summary>
        /// <param name="lSearchHandle"></param>
        /// <param name="nYear"></param>
        /// <param name="nMonth"></param>
        /// <param name="nDay"></param>
        /// <param name="nRecType"></param>
        /// <param name="nChn"></param>
        /// <param name="nBegTime"></param>
        /// <param name="nEndTime"></param>
        /// <returns></returns>
        int SFStartSearchFileOnDisk(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, int nDiskType = 1, int nAlarmType = 0);

        /// <summary>
        /// **启动录像搜索**
        /// </summary>
        /// <param name="searchHandel"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="chn"></param>
        /// <param name="beginSec"></param>
        /// <param name="endSec"></param>
        /// <param name="recType"></param>
        /// <returns></returns>
        int SFStartSearchFile(int searchHandel, int year, int month, int day, int chn, int beginSec, int endSec, int recType);

        /// <summary>
        /// Extended search taking a 64-bit alarm mask plus byte-sized record, stream and storage
        /// types. nAlarmType defaults to 0.
        /// </summary>
        int SFStartSearchFile1078(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, UInt64 lluAlarm, byte ucRecType, byte ucStreamType, byte ucStorageType, int nAlarmType = 0);

        /// <summary>
        /// **务端录像下载任务查询**
        /// </summary>
        /// <param name="pDevFtpGetTask1078"></param>
        /// <param name="bufferSize"></param>
        /// <param name="pUsr"></param>
        /// <param name="pfnDownData"></param>
        /// <param name="lpHandle"></param>
        /// <returns></returns>
        int SFMCGetFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_QUERY_REQ pDevFtpGetTask1078, uint bufferSize, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// **添加录像下载任务**
        /// </summary>
        /// <param name="pDevFtpAddTask1078"></param>
        /// <param name="pUsr"></param>
        /// <param name="pfnDownData"></param>
        /// <param name="lpHandle"></param>
        /// <param name="ucVersion"></param>
        /// <param name="ucRunNow"></param>
        /// <returns></returns>
        int SFMCAddFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_ITEM pDevFtpAddTask1078, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle, byte ucVersion = 1, byte ucRunNow = 1);

        /// <summary>
        /// **删除录像下载任务**
        /// </summary>
        /// <param name="pDevFtpDelTask1078"></param>
        /// <param name="bufferSize"></param>
        /// <param name="pUsr"></param>
        /// <param name="pfnDownData"></param>
        /// <param name="lpHandle"></param>
        /// <returns></returns>
        int SFMCDelFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_DEL_REQ pDevFtpDelTask1078, uint bufferSize, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// **更新录像下载任务状态**
        /// </summary>
        /// <param name="pDevFtpUpataTask1078"></param>
        /// <param name="bufferSize"></param>
        /// <param name="pUsr"></param>
        /// <param name="pfnDownData"></param>
        /// <param name="lpHandle"></param>
        /// <returns></returns>
        int SFMCUpdataFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_CONTROL_REQ pDevFtpUpataTask1078, uint bufferSize, IntPtr pUsr, FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// 打开下载文件句柄
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="nAttribute"></param>
        /// <returns></returns>
        int DFOpenDownFile(ref int handle, int nAttribute);

        /// <summary>
        /// handel comes from DFOpenDownFile. Set this callback before starting the download so that
        /// no messages are missed.
        /// </summary>
        int DFSetDFileMsgCB(int handel, IntPtr userPtr, FUNMsgCBTwo callBack);

        /// <summary>
        /// 开始下载录像文件
        /// </summary>
        /// <param name="handel"></param>
        /// <param name="filePtr"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        int DFStartDownFile(int handel, IntPtr filePtr, string filePath);

        /// <summary>
        /// Same as DFStartDownFile, with an extra download type like the one passed to
        /// SFOpenSrchFileEx.
        /// </summary>
        int DFStartDownFileEx(int handel, IntPtr filePtr, string filePath, int iDownType);

        /// <summary>
        /// 关闭下载文件句柄
        /// </summary>
        /// <param name="handel"></param>
        /// <returns></returns>
        int DFCloseDownFile(int handel);

        /// <summary>
        /// 停止文件下载
        /// </summary>
        /// <param name="handel"></param>
        /// <returns></returns>
        int DFStopDownFile(int handel);

        /// <summary>
        /// 打开回放
        /// </summary>
        /// <param name="handel"></param>
        /// <returns></returns>
        int PBOpenPlayBack(ref int handel);

        /// <summary>
        /// handel comes from PBOpenPlayBack. Register this callback before PBStartDown or
        /// PBStartDownDat.
        /// </summary>
        int PBSetPlayMsgCallBack(int handel, IntPtr userPtr, FUNRealMsgCB callBack);

        /// <summary>
        /// 开始云端录像下载
        /// </summary>
        /// <param name="handel"></param>
        /// <param name="pFile"></param>
        /// <param name="nPlayChannel"></param>
        /// <param name="nBegMinSecond"></param>
        /// <param name="nEndMinSecond"></param>
        /// <param name="bPlayOnlyIFrame"></param>
        /// <param name="pSaveFile"></param>
        /// <param name="bResumeDown"></param>
        /// <returns></returns>
        int PBStartDown(int handel, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, string pSaveFile, bool bResumeDown = true);

        /// <summary>
        /// 停止录像下载
        /// </summary>
        /// <param name="handel"></param>
        /// <returns></returns>
        int PBStopDown(int handel);

        /// <summary>
        /// 开始设备端录像文件下载
        /// </summary>
        /// <param name="handel"></param>
        /// <param name="pFile"></param>
        /// <param name="nPlayChannel"></param>
        /// <param name="nBegMinSecond"></param>
        /// <param name="nEndMinSecond"></param>
        /// <param name="bPlayOnlyIFrame"></param>
        /// <param name="pSaveFile"></param>
        /// <param name="bResumeDown"></param>
        /// <returns></returns>
        int PBStartDownDat(int handel, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, string pSaveFile, bool bResumeDown = true);

        /// <summary>
        /// 停止设备端录像下载
        /// </summary>
        /// <param name="handel"></param>
        /// <returns></returns>
        int PBStopDownDat(int handel);

        /// <summary>
        /// 关闭回放
        /// </summary>
        /// <param name="lPlaybackHandle"></param>
        /// <returns></returns>
        int PBClosePlayback(int lPlaybackHandle);

        /// <summary>
        /// 打开广播
        /// </summary>
        /// <param name="lpBroadcastHandle"></param>
        /// <returns></returns>
        int BCOpenBroadcast(ref int lpBroadcastHandle);

        /// <summary>
        /// 设置广播服务器参数
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        /// <param name="szIP"></param>
        /// <param name="usPort"></param>
        /// <param name="szSession"></param>
        /// <returns></returns>
        int BCSetRealServer(int lBroadcastHandle, string szIP, ushort usPort, string szSession);

        /// <summary>
        /// 设置广播消息回调事件
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        /// <param name="pUsr"></param>
        /// <param name="fUNRealMsgCB"></param>
        /// <returns></returns>
        int BCSetBroadcastMsgCallBack(int lBroadcastHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        /// <summary>
        /// 开始广播音频
        /// <para>开始广播后可以通过AddDevice和DelDevice添加和删除设备,支持启动广播之前添加设备</para>
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        /// <returns></returns>
        int BCStartBroadcast(int lBroadcastHandle);

        /// <summary>
        /// 停止广播
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        int BCStopBroadcast(int lBroadcastHandle);

        /// <summary>
        /// 广播添加设备
        /// <param name="szDevIDNO">设备终端号</param>
        /// <param name="nChn">通道号</param>
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        /// <param name="szDevIDNO"></param>
        /// <param name="nChn"></param>
        int BCAddDevice(int lBroadcastHandle, string szDevIDNO, int nChn);

        /// <summary>
        /// 广播删除设置
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        /// <param name="szDevIDNO"></param>
        /// <param name="nChn"></param>
        int BCDelDevice(int lBroadcastHandle, string szDevIDNO, int nChn);

        /// <summary>
        /// 关闭广播
        /// </summary>
        /// <param name="lBroadcastHandle"></param>
        int BCCloseBroadcast(int lBroadcastHandle);

        /// <summary>
        /// 打开实时音频
        /// </summary>
        /// <param name="szDevIDNO">设备编号(11位)</param>
        /// <param name="nChn">通道号</param>
        /// <param name="nMode">0:实时传输 1:按帧传输,2码流控制</param>
        /// <param name="nCntMode">连传模式，1 表示 TCP 传输，2 表示 UDP 传输,非法为 TCP</param>
        /// <param name="bTransmit">是否转发到其他客户端</param>
        /// <param name="lpRealHandle">处理实时音频的句柄</param>
        /// <returns></returns>
        int RAOpenRealAudio(string szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref int lpRealHandle);

        /// <summary>
        /// 设置实时音频服务器参数
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <param name="szIP">媒体服务器IP地址</param>
        /// <param name="usPort">媒体服务器IP端口</param>
        /// <param name="szSession">媒体服务器分配的Session字符串</param>
        /// <returns></returns>
        int RASetRealServer(int lRealHandle, string szIP, ushort usPort, string szSession);

        /// <summary>
        /// 设置实时音频消息回调事件
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <param name="pUsr">自定义数据指针</param>
        /// <param name="fUNRealMsgCB">实时音频回调函数指针</param>
        /// <returns></returns>
        int RASetRAudioMsgCallBack(int lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        /// <summary>
        /// 开始音频播放
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <returns></returns>
        int RAStartRealAudio(int lRealHandle);

        /// <summary>
        /// 停止实时音频
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <returns></returns>
        int RAStopRealAudio(int lRealHandle);

        /// <summary>
        /// 设置播放状态
        /// </summary>
        /// <param name="lRealHandle"></param>
        /// <param name="lPlay"></param>
        /// <returns></returns>
        int RAPlaySound(int lRealHandle, int lPlay);

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <param name="wVolume">音频音量，取值范围0-0xFFFF</param>
        /// <returns></returns>
        int RASetVolume(int lRealHandle, ushort wVolume);

        /// <summary>
        /// 关闭实时音频
        /// 所有的事件回调将在该函数执行完成后，方不再进入
        /// </summary>
        /// <param name="lRealHandle">OpenRealAudio返回的实时音频句柄</param>
        /// <returns></returns>
        int RACloseRealAudio(int lRealHandle);

        /// <summary>
        /// 打开语音对讲
        /// </summary>
        /// <param name="szDevIDNO">设备编号(11位)</param>
        /// <param name="nChn">采集通道号</param>
        /// <param name="nCntMode">对讲通道控制线路(1).终端--服务器 TCP        &nbsp;&nbsp;&nbsp;双工 音视频分离(2).终端--服务器 UDP          &nbsp;&nbsp;&nbsp;双工 音视频分离(3).终端--服务器 TCP        &nbsp;&nbsp;&nbsp;单工 音视频分离</param>
        /// <param name="lpTalkbackHandle">语音对讲句柄</param>
        /// <returns></returns>
        int TBOpenTalkback(string szDevIDNO, int nChn, int nCntMode, ref int lpTalkbackHandle);

        /// <summary>
        /// 设置语音对讲服务器参数
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <param name="szIP">媒体服务器IP地址</param>
        /// <param name="usPort">媒体服务器IP端口</param>
        /// <param name="szSession">媒体服务器分配的Session字符串</param>
        /// <returns></returns>
        int TBSetRealServer(int lTalkbackHandle, string szIP, ushort usPort, string szSession);

        /// <summary>
        /// 设置语音对消息回调
        /// </summary>
        /// <param name="lTalkbackHandle"></param>
        /// <param name="pUsr"></param>
        /// <param name="fUNRealMsgCB"></param>
        /// <returns></returns>
        int TBSetTalkbackMsgCallBack(int lTalkbackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        /// <summary>
        /// 设置语音对讲音频编码格式
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <param name="nAudioCodec">音频编码格式 1:G.722 2:G.729</param>
        /// <returns></returns>
        int TBSetTalkbackAudioCodec(int lTalkbackHandle, int nAudioCodec);

        /// <summary>
        /// 开始语音
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <returns></returns>
        int TBStartTalkback(int lTalkbackHandle);

        /// <summary>
        /// 停止语音对讲
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <returns></returns>
        int TBStopTalkback(int lTalkbackHandle);

        /// <summary>
        /// 设置播放状态
        /// </summary>
        /// <param name="lTalkbackHandle"></param>
        /// <param name="lPlay"></param>
        /// <returns></returns>
        int TBPlaySound(int lTalkbackHandle, int lPlay);

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <param name="wVolume">音频音量，取值范围0-0xFFFF</param>
        /// <returns></returns>
        int TBSetVolume(int lTalkbackHandle, ushort wVolume);

        /// <summary>
        /// 关闭语音对讲
        /// 所有的事件回调将在该函数执行完成后，方不再进入
        /// </summary>
        /// <param name="lTalkbackHandle">OpenTalkback返回的语音对讲句柄</param>
        /// <returns></returns>
        int TBCloseTalkback(int lTalkbackHandle);

        /// <summary>
        /// 打开视频流抓拍
        /// </summary>
        /// <param name="lpSnapshot">创建Snapshot返回的实时抓拍句柄</param>
        /// <param name="szDevIDNO">设备编号(11位)</param>
        /// <param name="nChn">通道号</param>
        /// <returns></returns>
        int OpenSnapshot(ref int lpSnapshot, string szDevIDNO, int nChn);

        /// <summary>
        /// 设置实时抓拍消息回调事件
        /// </summary>
        /// <param name="lSnapshotHandle">OpenSnapshot返回的实时抓拍句柄</param>
        /// <param name="pUsr">自定义数据指针</param>
        /// <param name="fUNMsgCB">实时抓拍回调函数指针</param>
        /// <returns></returns>
        int SetSnapMsgCB(int lSnapshotHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        /// <summary>
        /// 设置视频流抓拍图片回调
        /// </summary>
        /// <param name="lSnapshotHandle">OpenSnapshot返回的实时抓拍句柄</param>
        /// <param name="pUsr">自定义数据指针</param>
        /// <param name="fUNDataCB">实时抓拍图片回调函数指针</param>
        /// <returns></returns>
        int SetSnapDataCB(int lSnapshotHandle, IntPtr pUsr, FUNDataCB fUNDataCB);

        /// <summary>
        /// 启动视频流抓拍
        /// </summary>
        /// <param name="lSnapshotHandle">OpenSnapshot返回的实时抓拍句柄</param>
        /// <returns></returns>
        int StartSnapshot(int lSnapshotHandle);

        /// <summary>
        /// 停止视频流抓拍
        /// </summary>
        /// <param name="lSnapshotHandle">OpenSnapshot返回的实时抓拍句柄</param>
        /// <returns></returns>
        int StopSnapshot(int lSnapshotHandle);

        /// <summary>
        /// 关闭视频流抓拍
        /// </summary>
        /// <param name="lSnapshotHandle">OpenSnapshot返回的实时抓拍句柄</param>
        /// <returns></returns>
        int CloseSnapshot(int lSnapshotHandle);

        /// <summary>
        /// 创建透明数据查询通道
        /// </summary>
        /// <param name="lpQueryTransparent">创建QueryTransparent返回的句柄</param>
        /// <param name="szDevIDNO">设备编号(11位)</param>
        /// <returns></returns>
        int OpenQueryTransparent(ref int lpQueryTransparent, string szDevIDNO);

        /// <summary>
        /// 设置透明数据查询消息回调事件
        /// </summary>
        /// <param name="lQueryTransparent">OpenQueryTransparent返回的句柄</param>
        /// <param name="pUsr">自定义数据指针</param>
        /// <param name="fUNMsgCB">透明数据查询回调函数指针</param>
        /// <returns></returns>
        int QTSetQueryTransparentMsgCB(int lQueryTransparent, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        /// <summary>
        /// 设置透明数据查询数据回调事件
        /// </summary>
        /// <param name="lQueryTransparent">OpenQueryTransparent返回的句柄</param>
        /// <param name="pUsr">自定义数据指针</param>
        /// <param name="fUNQueryDataCB">透明数据回调函数指针</param>
        /// <returns></returns>
        int QTSetQueryTransparentDataCB(int lQueryTransparent, IntPtr pUsr, FUNQueryDataCB fUNQueryDataCB);

        /// <summary>
        /// 发送透明数据到终端
        /// </summary>
        /// <param name="lQueryTransparent">OpenQueryTransparent返回的句柄</param>
        /// <param name="szTranData">透明访问的字符串</param>
        /// <returns></returns>
        int QTSendTranData(int lQueryTransparent, string szTranData);

        /// <summary>
        /// 停止透明数据
        /// </summary>
        /// <param name="lQueryTransparent">OpenQueryTransparent返回的句柄</param>
        /// <returns></returns>
        int QTStopQueryTransparent(int lQueryTransparent);

        /// <summary>
        /// 关闭透明数据
        /// 所有的事件回调将在该函数执行完成后，方不再进入
        /// </summary>
        /// <param name="lQueryTransparent">OpenQueryTransparent返回的句柄</param>
        /// <returns></returns>
        int QTCloseQueryTransparent(int lQueryTransparent);

        /// <summary>
        /// 建议在所有实例化结束后统一调用此函数
        /// </summary>
        /// <returns></returns>
        int AVI_PLAYER_Init();

        /// <summary>
        /// 卸载动态库前统一调用此API
        /// </summary>
        /// <returns></returns>
        int AVI_PLAYER_Uninit();

        /// <summary>
        /// 打开AVI文件，挂载播放句柄
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="szFilePath"></param>
        /// <param name="szPwd"></param>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        int AVI_PLAYER_Open(ref int pHandle, IntPtr szFilePath, IntPtr szPwd, int hwnd);

        /// <summary>
        /// 获取时间范围
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="pBeginTime"></param>
        /// <param name="pEndTime"></param>
        /// <returns></returns>
        int AVI_PLAYER_GetTimeRange(int pHandle, ref DateTime pBeginTime, ref DateTime pEndTime);

        /// <summary>
        /// 设置播放位置
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="uMilliSeconds"></param>
        /// <returns></returns>
        int AVI_PLAYER_SetPlayTime(int pHandle, uint uMilliSeconds);

        /// <summary>
        /// 获取播放位置
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="uMilliSeconds"></param>
        /// <returns></returns>
        int AVI_PLAYER_GetPlayTime(int pHandle, ref uint uMilliSeconds);

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        int AVI_PLAYER_SetVolume(int pHandle, int volume);

        /// <summary>
        /// 获取音量
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        int AVI_PLAYER_GetVolume(int pHandle, ref int volume);

        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AVI_PLAYER_Play(int pHandle);

        /// <summary>
        /// 暂停/回复 播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        int AVI_PLAYER_Pause(int pHandle, int pause);

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AVI_PLAYER_Stop(int pHandle);

        /// <summary>
        /// 关闭AVI文件
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AVI_PLAYER_Close(int pHandle);

        /// <summary>
        /// 获取第一帧图像
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="szFilePath"></param>
        /// <returns></returns>
        int AVI_PLAYER_GetFirstFrameBmp(int pHandle, IntPtr szFilePath);

        /// <summary>
        /// 建议在所有实例化结束后统一调用此函数
        /// </summary>
        /// <returns></returns>
        int AV_PLAYER_Init();

        /// <summary>
        /// 卸载动态库前统一调用此API
        /// </summary>
        /// <returns></returns>
        int AV_PLAYER_Uninit();

        /// <summary>
        /// 打开AVI文件，挂载播放句柄
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="szFilePath"></param>
        /// <param name="szPwd"></param>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        int AV_PLAYER_Open(ref int pHandle, string szFilePath, string szPwd, int hwnd);

        /// <summary>
        /// 获取时间范围
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="pBeginTime"></param>
        /// <param name="pEndTime"></param>
        /// <returns></returns>
        int AV_PLAYER_GetTimeRange(int pHandle, ref DateTime pBeginTime, ref DateTime pEndTime);

        /// <summary>
        /// 设置播放位置
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="uMilliSeconds"></param>
        /// <returns></returns>
        int AV_PLAYER_SetPlayTime(int pHandle, uint uMilliSeconds);

        /// <summary>
        /// 获取播放位置
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="uMilliSeconds"></param>
        /// <returns></returns>
        int AV_PLAYER_GetPlayTime(int pHandle, ref uint uMilliSeconds);

        /// <summary>
        /// 使能声音
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AV_PLAYER_OpenSound(ref int pHandle);

        /// <summary>
        /// 关闭声音
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AV_PLAYER_CloseSound(int pHandle);

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        int AV_PLAYER_SetVolume(int pHandle, int volume);

        /// <summary>
        /// 获取音量
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        int AV_PLAYER_GetVolume(int pHandle, ref int volume);

        /// <summary>
        /// 当播放窗口大小发生变化时调用此函数
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        int AV_PLAYER_ResizeVideoWnd(int handle);

        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AV_PLAYER_Play(int pHandle);

        /// <summary>
        /// 暂停/回复 播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        int AV_PLAYER_Pause(int pHandle, int pause);

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AV_PLAYER_Stop(int pHandle);

        /// <summary>
        /// 关闭AVI文件
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        int AV_PLAYER_Close(int pHandle);

        /// <summary>
        /// 获取第一帧图像
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="szFilePath"></param>
        /// <returns></returns>
        int AV_PLAYER_GetFirstFrameBmp(int pHandle, string szFilePath);

        /// <summary>
        /// 获取播放状态
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="playState"></param>
        /// <returns></returns>
        int AV_PLAYER_GetPlayState(int pHandle, ref int playState);
    }
}
