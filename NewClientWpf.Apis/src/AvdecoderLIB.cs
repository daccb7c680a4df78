/*
 * Exposes libavdecoder.dll as static P/Invoke methods with the default platform calling
 * convention, ANSI strings and 4-byte BOOL marshaling for bool. An IntPtr decoder instance from
 * AVDEC_Initialize or AVDEC_GetDecHandle is used to open int sub-handles for playback, file
 * writing and reading, and audio decoding, encoding and playing. Each sub-handle is returned
 * through a ref int and passed by value to the calls that work on it. Decoded frames, end-of-play,
 * user data and buffer events come back through delegate callbacks registered per handle, and each
 * method returns the native int status as is.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    public class AvdecoderLIB
    {
        #region  图像抓拍

        //I帧转bmp图片
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_IFrameToBMP(int lHandle, byte[] pIFrame, int nLen, string szBMPFile);


        #endregion

        #region //***********PLAY**********************

        //添加音频库导出函数
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseAudioCapture(int lAudioHandle);

        //************解码库导出函数********************
        //解码库初始化和反初始化
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_Initialize")]
        public static extern IntPtr AVDEC_Initialize(int nType);

        /// <summary>
        /// Returns a decoder instance pointer like AVDEC_Initialize does, but takes no type
        /// argument.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetDecHandle")]
        public static extern IntPtr AVDEC_GetDecHandle();

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_UnInitialize")]
        public static extern void AVDEC_UnInitialize(IntPtr hDec);

        /// <summary>
        /// bool is marshaled as a 4-byte Win32 BOOL, so true arrives as 1 and false as 0.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetWaterEable")]
        public static extern void AVDEC_SetWaterEable(IntPtr hDec, bool bEnable);

        //解码库全局API
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetFileHeadLength")]
        public static extern int AVDEC_GetFileHeadLength(IntPtr hDec, ref int lpLength);

        /// <summary>
        /// Use the length from AVDEC_GetFileHeadLength to size pHeadBuf before this call. [Out]
        /// copies the native writes back into the array, and nLen is passed by reference so the
        /// native side can update it.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetFileHead")]
        public static extern int AVDEC_GetFileHead(IntPtr hDec, [Out] byte[] pHeadBuf, ref int nLen);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetDDrawParam")]
        public static extern int AVDEC_SetDDrawParam(IntPtr hDec, bool bPriorRGB16);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetFrmType")]
        public static extern int AVDEC_GetFrmType(IntPtr hDec, int nInFrmType, ref int nOutFrmType);

        //解码句柄操作
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenPlayHandle")]
        public static extern int AVDEC_OpenPlayHandle(IntPtr hDec, ref int lpHandle);

        /// <summary>
        /// Takes the int sub-handle that AVDEC_OpenPlayHandle wrote into its ref argument. Every
        /// lHandle parameter in this region takes that int, not the hDec pointer.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_ClosePlayHandle")]
        public static extern int AVDEC_ClosePlayHandle(int lpHandle);

        /// <summary>
        /// hWnd is a full pointer-sized IntPtr here, unlike the int hwnd used by the player
        /// wrappers.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetPlayWnd")]
        public static extern int AVDEC_SetPlayWnd(int lHandle, IntPtr hWnd);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AdjustedWndRect")]
        public static extern int AVDEC_AdjustedWndRect(int lHandle);

        //实时流支持

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenStream")]
        public static extern int AVDEC_OpenStream(int lHandle, byte[] pFileHeadBuf, uint nSize, uint nBufPoolSize, bool bPriorRGB16 = false);

        /// <summary>
        /// nBufPoolSize is an int here but a uint in AVDEC_OpenStream, so values above 2147483647
        /// can only be given at open time.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_StreamSetPlayBuffer")]
        public static extern int AVDEC_StreamSetPlayBuffer(int lHandle, int nBufPoolSize);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetStreamMode")]
        public static extern int AVDEC_SetStreamMode(int lHandle, uint nMode);

        /// <summary>
        /// The native side sees only the byte count in nSize, so nSize should not exceed the length
        /// of pFileHeadBuf.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetStreamAttr")]
        public static extern int AVDEC_SetStreamAttr(int lHandle, byte[] pFileHeadBuf, uint nSize);

        /// <summary>
        /// The byte[] is pinned only for the duration of the call, so the native side should not
        /// keep the pointer. nSize sets how many bytes are read, starting from index 0.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_InputStreamData")]
        public static extern int AVDEC_InputStreamData(int lHandle, byte[] pBuf, uint nSize);

        /// <summary>
        /// Unlike AVDEC_InputStreamData, the frame arrives as an IntPtr. The caller owns that
        /// memory and must keep it valid until the call returns.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_InputFrameData")]
        public static extern int AVDEC_InputFrameData(int lHandle, IntPtr pFrame, uint lFrameLen, uint lFrameType, UInt64 u64Stamp);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseStream")]
        public static extern int AVDEC_CloseStream(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetVideoFrameNum")]
        public static extern int AVDEC_GetVideoFrameNum(int lHandle, ref int lpNum);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetSourceBufferRemain")]
        public static extern int AVDEC_GetSourceBufferRemain(int lHandle, ref int lpRemain);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_ResetStream")]
        public static extern int AVDEC_ResetStream(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetDelayTime")]
        public static extern int AVDEC_SetDelayTime(int lHandle, int dwMinMinsecond, int dwMaxMinsecond);

        //马赛克调整
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetMosaicAreaScale")]
        public static extern int AVDEC_SetMosaicAreaScale(int lHandle, float fLeftTopHeightScale, float fLeftTopWidthScale, float fRightBottomHeightScale, float fRightBottomWidthScale);

        /// <summary>
        /// Omitting nFlag makes the compiler write 1 into the caller's call site; omitting nLevel
        /// in AVDEC_SetMosaicLevel passes 5 the same way.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetMosaicFlag")]
        public static extern int AVDEC_SetMosaicFlag(int lHandle, int nFlag = 1);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetMosaicLevel")]
        public static extern int AVDEC_SetMosaicLevel(int lHandle, int nLevel = 5);

        /// <summary>
        /// szFile is marshaled as ANSI under the default DllImport settings, so characters outside
        /// the system code page may be replaced. bPriorRGB16 defaults to false.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenFile")]
        public static extern int AVDEC_OpenFile(int lHandle, string szFile, bool bPriorRGB16 = false);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseFile")]
        public static extern int AVDEC_CloseFile(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_Play")]
        public static extern int AVDEC_Play(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_Stop")]
        public static extern int AVDEC_Stop(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_Pause")]
        public static extern int AVDEC_Pause(int lHandle, int nPause);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OneByOne")]
        public static extern int AVDEC_OneByOne(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_PlayOneIFrame")]
        public static extern int AVDEC_PlayOneIFrame(int lHandle, bool bBackward);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetPlayRate")]
        public static extern int AVDEC_SetPlayRate(int lHandle, int Rate);

        /// <summary>
        /// Play time is read and written as a signed 32-bit int, unlike the unsigned milliseconds
        /// in AvPlayerApi. The largest value that fits is 2147483647.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetPlayTime")]
        public static extern int AVDEC_GetPlayTime(int lHandle, ref int lpMinSecond);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetPlayTime")]
        public static extern int AVDEC_SetPlayTime(int lHandle, int nMinSecond);

        /// <summary>
        /// Native code calls a function pointer made from this delegate. The delegate instance
        /// passed to AVDEC_SetEndCallBack must therefore stay referenced, for example in a field,
        /// for as long as the callback can fire, or the garbage collector may collect it.
        /// </summary>
        public delegate void EndCBFun(int nMsg, IntPtr pUsr);

        /// <summary>
        /// Register only once AVDEC_OpenPlayHandle has produced lHandle. The same keep-alive rule
        /// applies to every callback setter below.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetEndCallBack")]
        public static extern int AVDEC_SetEndCallBack(int lHandle, IntPtr pUsr, EndCBFun endCBFun);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_PlaySound")]
        public static extern int AVDEC_PlaySound(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_StopSound")]
        public static extern int AVDEC_StopSound(int lHandle);

        /// <summary>
        /// Volume is an Int16, so only values from -32768 to 32767 can be passed at all.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetVolume")]
        public static extern int AVDEC_SetVolume(int lHandle, Int16 nVolume);

        //解码 - 此回调是主要回调，所有图像相关操作都应该使用此回调
        public delegate void DecCBFun(IntPtr pY, int nYStride, IntPtr pU, IntPtr pV, int nUVStride, int nWidth, int nHeight, UInt64 nStamp, int nType, IntPtr pUsr);

        /// <summary>
        /// DecCBFun gets three plane pointers into native memory, read with Marshal.Copy or unsafe
        /// code. Step rows by stride, not by width. With nYStride 1920, the Y byte at row 2, column
        /// 10 sits at pY + 2*1920 + 10 = pY + 3850. U and V rows use nUVStride the same way.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetDecCallBack")]
        public static extern int AVDEC_SetDecCallBack(int lHandle, IntPtr pUsr, DecCBFun decCBFun);

        //解码 - 用户自定义数据回调函数，码流中的USERDATA数据会回调给用户
        public delegate void FUNUsrDataCB(IntPtr pUsrData, int nDataLen, int nDataType, IntPtr pUsr);

        /// <summary>
        /// The user data is nDataLen bytes at pUsrData in native memory. It must be copied into a
        /// managed array, for example with Marshal.Copy, to be kept as a byte[].
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetUsrDataBack")]
        public static extern int AVDEC_SetUsrDataBack(int lHandle, IntPtr pUsr, FUNUsrDataCB fUNUsrDataCB);

        //绘制 - 此回调函数没有任何意义，请使用AVDEC_SetDecCallBack回调函数
        public delegate void DisplayCBFun(IntPtr hDc, int nWidth, int nHeight, UInt64 nStamp, int nWndWidth, int nWndHeight, IntPtr pUsr);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetDisplayCallBack")]
        public static extern int AVDEC_SetDisplayCallBack(int lHandle, IntPtr pUsr, DisplayCBFun displayCBFun);


        //解码回调，只支持I帧回调
        public delegate void DecCBFunEx(ref Byte pBuf, int nSize, int nWidth, int nHeight, int nStamp, int nDecodeType, IntPtr pUsr);


        /// <summary>
        /// DecCBFunEx receives pBuf as a ref to the first byte, so reading all nSize bytes means
        /// taking its address in unsafe code. Its nStamp is a 32-bit int, unlike the UInt64 stamp
        /// of DecCBFun.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetDecCBEx")]
        public static extern int AVDEC_SetDecCBEx(int lHandle, IntPtr pUsr, DecCBFunEx decCBFunEx);

        public delegate void SourceBufCBFun(int dwBufSize, int dwUser, IntPtr pResvered);

        /// <summary>
        /// Unlike the other setters, the user value here is an int, an extra dwThreShold int and a
        /// reserved pointer are passed, and the delegate comes third instead of last.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetSourceBufCallBack")]
        public static extern int AVDEC_SetSourceBufCallBack(int lHandle, int dwThreShold, SourceBufCBFun sourceBufCBFun, int dwUser, IntPtr pReserved);

        //截图

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CaptureBMP")]
        public static extern int AVDEC_CaptureBMP(int lHandle, string szBMPFile);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CaptureJPEG")]
        public static extern int AVDEC_CaptureJPEG(int lHandle, string szJPGFile);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_FlashWnd")]
        public static extern int AVDEC_FlashWnd(int lHandle);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetPlayIFrame")]
        public static extern int AVDEC_SetPlayIFrame(int lHandle, bool bIFrame);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetPlayStamp")]
        public static extern int AVDEC_GetPlayStamp(int lHandle, ref UInt64 u64Stamp);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetColorParams")]
        public static extern int AVDEC_SetColorParams(int lHandle, int nBrightness, int nContrast, int nSaturation, int nHue, bool bDefault);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_GetColorParams")]
        public static extern int AVDEC_GetColorParams(int lHandle, ref Int32 pBrightness, ref Int32 pContrast, ref Int32 pSaturation, ref Int32 pHue);

        /// <summary>
        /// szText is ANSI-marshaled. clr is an unsigned 32-bit value whose layout the native side
        /// defines.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_ShowOSDText")]
        public static extern int AVDEC_ShowOSDText(int lHandle, int nOsdIndex, string szText, int nLeft, int nTop, int nPos, UInt32 clr);

        #endregion

        #region //************PLAY**********************

        #region----------------按需下载

        //解码库本地文件操作
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_MakeRecName")]
        public static extern int AVDEC_MakeRecName(IntPtr hDec, IntPtr lpBeg, IntPtr lpEnd, int nChn, int nRecType, IntPtr szName);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_MakeRecFind")]
        public static extern int AVDEC_MakeRecFind(IntPtr hDec, string szFind);

        //解码库本地录像操作
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenWriter")]
        public static extern int AVDEC_OpenWriter(IntPtr hDec, ref int lpWriter, string szFile);

        /// <summary>
        /// The writer handle comes from AVDEC_OpenWriter through its ref argument. nLen is the
        /// number of bytes of pHead to pass.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetFileHead")]
        public static extern int AVDEC_SetFileHead(int lWriter, byte[] pHead, int nLen);

        /// <summary>
        /// ulPts is a C# long, a 64-bit signed value. lpBegPos and lpEndPos are written by the
        /// native side and read after the call.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_WriteFrame")]
        public static extern int AVDEC_WriteFrame(int lWriter, byte[] pFrame, int nFrmLen, int nFrmType, long ulPts, ref int lpBegPos, ref int lpEndPos);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseWriter")]
        public static extern int AVDEC_CloseWriter(int lWriter);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenReader")]
        public static extern int AVDEC_OpenReader(IntPtr hDec, ref int lpReader, string szFile);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_ReadTimeOffset")]
        public static extern int AVDEC_ReadTimeOffset(int lReader, int nMinSecond, ref int lpOffset);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseReader")]
        public static extern int AVDEC_CloseReader(int lReader);


        #endregion

        #region//------------------以下为语音编解码------------------

        /// <summary>
        /// Audio decoders are separate sub-handles opened from hDec and returned through ref,
        /// independent of any play handle.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenAudioDecoder")]
        public static extern int AVDEC_OpenAudioDecoder(IntPtr hDec, ref int lpAudioDecoder);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioDecoderHead")]
        public static extern int AVDEC_AudioDecoderHead(int lAudioDecoder, byte[] pInBuffer, int nInLen);


        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioDecoderWaveFormat")]
        public static extern int AVDEC_AudioDecoderWaveFormat(int lAudioDecoder, ref int lpChannel, ref int lpSamplesPerSec, ref int lpAvgBytesPerSec, ref int lpBitsPerSample);

        /// <summary>
        /// The caller allocates pOutBuffer, and [Out] tells the marshaler to copy native writes
        /// back into it. lpOutLen is passed by reference so the native side can report a length.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioDecoderFrame")]
        public static extern int AVDEC_AudioDecoderFrame(int lAudioDecoder, byte[] pInBuffer, int nInLen, [Out] byte[] pOutBuffer, ref int lpOutLen);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseAudioDecoder")]
        public static extern int AVDEC_CloseAudioDecoder(int lAudioDecoder);


        //语音编码 
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenAudioEncoder")]
        public static extern int AVDEC_OpenAudioEncoder(IntPtr hDec, ref int lpAudioEncoder, int nEncType);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioEncoderHead")]
        public static extern int AVDEC_AudioEncoderHead(int lAudioEncoder, [Out] byte[] pOutBuffer, ref int lpOutLen);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioEncoderFrame")]
        public static extern int AVDEC_AudioEncoderFrame(int lAudioEncoder, byte[] pInBuffer, int nInLen, [Out] byte[] pOutBuffer, ref int lpOutLen);

        /// <summary>
        /// Unlike AVDEC_AudioEncoderFrame, the input length is also passed by reference, so the
        /// native side can change it as well as lpOutLen.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_AudioEncOneFrame")]
        public static extern int AVDEC_AudioEncOneFrame(int lAudioEncoder, byte[] pInBuffer, ref int lpInLen, [Out] byte[] pOutBuffer, ref int lpOutLen);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseAudioEncoder")]
        public static extern int AVDEC_CloseAudioEncoder(int lAudioEncoder);

        //语音播放
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_OpenAudioPlayer")]
        public static extern int AVDEC_OpenAudioPlayer(IntPtr hDec, ref int lpAudioPlayer);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_InputAudioHead")]
        public static extern int AVDEC_InputAudioHead(int lAudioPlayer, byte[] pAudioData, int nDataLen);

        /// <summary>
        /// u64Stamp has the same 64-bit type as the video stamps, and nDataLen should not exceed
        /// the length of pAudioData.
        /// </summary>
        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_InputAudioData")]
        public static extern int AVDEC_InputAudioData(int lAudioPlayer, byte[] pAudioData, int nDataLen, UInt64 u64Stamp);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_SetAudioVolume")]
        public static extern int AVDEC_SetAudioVolume(int lAudioPlayer, Int16 wVolume);


        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_PlayAudioSound")]
        public static extern int AVDEC_PlayAudioSound(int lAudioPlayer, bool bOpen);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_ResetAudioPlayer")]
        public static extern int AVDEC_ResetAudioPlayer(int lAudioPlayer);

        [DllImport("libavdecoder.dll", EntryPoint = "AVDEC_CloseAudioPlayer")]
        public static extern int AVDEC_CloseAudioPlayer(int lAudioPlayer);

        #endregion

        #endregion
    }
}
