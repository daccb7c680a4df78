/*
 * Binds the native libavdecoder.dll through DllImport so managed code can decode and show video,
 * feed stream or file data, apply mosaic and OSD text, take snapshots, write and read record
 * files, and decode, encode or play audio. The handles chain through the signatures.
 * AVDEC_Initialize returns the decoder IntPtr that the hDec parameters take. AVDEC_OpenPlayHandle,
 * AVDEC_OpenWriter, AVDEC_OpenReader and the audio Open functions take hDec and write a new handle
 * through a ref IntPtr, and the channel, writer, reader and audio calls take that handle. No
 * managed state is kept, so the caller tracks every handle, and each Open function has a matching
 * Close.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace MIVOMEX.API.LibAvDecoder
{
    /// <summary>
    /// Holds only static extern functions and nested delegate types, so it keeps no state between
    /// calls. Imports without an explicit calling convention use the platform default, which is
    /// StdCall on 32-bit Windows. The nested delegates are marshalled the same way, so the native
    /// exports and callbacks must follow that convention. Parameters marked LPStr go out as ANSI in
    /// the system code page, so characters outside that code page cannot reach the native side
    /// intact. Each bool parameter is marshalled as a 4-byte Win32 BOOL.
    /// </summary>
    public class AvdecoderLIB
    {
        /// <summary>
        /// Callback for a decoded frame delivered as separate planes. Row r of the Y plane starts
        /// at pY + r * nYStride, and U and V rows step by the shared nUVStride. A stride can be
        /// wider than the visible row, so copy nWidth bytes per Y row rather than treating the
        /// plane as one block. For a YV12 frame of 1920 by 1080, Y holds 1080 rows of 1920 visible
        /// bytes, and U and V each hold 540 rows of 960. The function pointer made from the
        /// delegate does not keep it alive, so hold a reference while native code may call it.
        /// </summary>
        public delegate void DecCBFun(
            IntPtr pY, // Y分量平面数据 
            int nYStride, // Y分量平面数据行间隔 
            IntPtr pU, // U分量平面数据 
            IntPtr pV, // V分量平面数据 
            int nUVStride, // UV分量平面数据行间隔 
            int nWidth, // 图像宽度 
            int nHeight, // 图像高度 
            UInt64 nStamp, // 时标信息 
            int nType, // 数据类型 T_YV12, T_RGB32, T_UYVY. 
            IntPtr pUsr // 用户参数，上层应用 
            );
        /// <summary>
        /// Callback for auxiliary user data, registered with AVDEC_SetUsrDataBack. The data arrives
        /// as a raw pointer plus a byte count, so the handler copies nDataLen bytes out before
        /// using them, for example with Marshal.Copy into a new byte array of that length. A length
        /// of zero leaves nothing to copy. pUsr and nDataType are passed through as plain values
        /// that this class never interprets.
        /// </summary>
        public delegate void FUNUsrDataCB(
            IntPtr pUsrData, // 用户数据指针
            int nDataLen, // 用户数据长度
            int nDataType,
            IntPtr pUsr);
        // 显示前每帧图S回调函数 pBuf->指向解码后的图像数据块的起始地址
        // nSize->图像数据的大小，
        // nWidth->宽（像素）nHeight->高 
        // nStamp->该图像的时标信息，nDecodeType->当前解码的帧类型，一般此时为YUY2格式
        // 见 AVDEC_PPP_UserDefine.h 中 T_UYVY 的宏定义 
        // pUsr->用户数据指针 
        public delegate void DecCBFunEx([In]ref byte pBuf, 
            int nSize, 
            int nWidth, 
            int nHeight,
            int nStamp, 
            int nDecodeType, 
            IntPtr pUsr);
        // 显示后的回调函数 
        // hDc->图像显示时的HDC句柄，
        // nWidth->宽（像素）nHeight->高 
        // nStamp->该图像的时标信息，nWndWidth->当前通道的显示区域宽度
        // nWndHeight->当前通道的显示区域高度
        // pUsr->用户数据指针 
        public delegate void DisplayCBFun(
            IntPtr hDc, //OS 返回的HDC句柄，在回调中不要使用该句柄进行图像输出
            int nWidth, // 图像宽度 
            int nHeight, // 图像高度 
            UInt64 nStamp, // 时标信息 
            int nWndWidth, // 通道的显示区域宽度 
            int nWndHeight, // 通道的显示区域高度 
            IntPtr pUsr // 用户参数，上层应用 
            );
        //nUsr->用户数据指针 
        //nMsg->标识状态MSG_END，MSG_BOS，MSG_EOS，MSG_PROGRESS 
        //nUsr 为用户自定义数据 
        public delegate void EndCBFun(int nMsg, //MSG_START->开始，MSG_BOS->头截止，MSG_EOS->尾截止，
            // MSG_PROGRESS->进度，MSG_SOURCEBUF->快进缓冲有数据，可执行解码操作
            // MSG_BUFEMPTY->快进数据完，请求下一包数据
            IntPtr pUsr);
        // SourceBufCBFun,源数据缓冲区没有数据时的回调函数
        //dwBufSize,当前缓冲区内包含的字节数
        //dwUser    传输来的自定义参数
        //pReserved 保留
        public delegate void SourceBufCBFun(int dwBufSize, int dwUser, IntPtr pResvered);
        /// <summary>
        /// The frame is passed as a byte array, so zero bytes inside the data reach the native
        /// side intact. nLen gives the intended length.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_IFrameToBMP
        (IntPtr lHandle, // 解码器句柄
            byte[] pIFrame, // 帧数据
            int nLen, // 数据长度
            [MarshalAs(UnmanagedType.LPStr)]string szBMPFile // 编码后的数据
        );
        /*--------------------------------------------- 音频操作 -----------------------------------------------------*/
        /* 关闭音频采集方法可在应用层传入句柄直接关闭*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseAudioCapture(IntPtr lAudioHandle);

        /*--------------------------------------------- 初始化操作 -----------------------------------------------------*/
        /*传入的参数指定初始化类型：
         * AVDEC_DEFAUT=0,
         * AVDEC_DXVA,
         * AVDEC_DXVA_GPU,
         * AVDEC_CUDA,
         * AVDEC_SOFTWARE 默认异步收发，若同步收发："AVDEC_SOFTWARE" => "AVDEC_SOFTWARE_SYNC"
         */
        [DllImport("libavdecoder.dll")]
        public static extern IntPtr AVDEC_Initialize(
            [MarshalAs(UnmanagedType.I4)] int nType //AVDEC_DEFAUT、AVDEC_DXVA、AVDEC_CUDA、AVDEC_SOFTWARE_SYNC、AVDEC_SOFTWARE_ASYNC
        );
        /// <summary>
        /// Takes no arguments, so whatever handle it returns is held inside the native library
        /// rather than passed in by the caller. The result has the same IntPtr type that the hDec
        /// parameters take.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern IntPtr AVDEC_GetDecHandle();
        /// <summary>
        /// Returns void, so unlike the int-returning calls there is no status to check. The handle
        /// goes in by value, so the caller's IntPtr keeps its old value afterwards and should be
        /// cleared so it is not passed as hDec again. Handles opened from this decoder have their
        /// own Close functions; this call takes only hDec.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern void AVDEC_UnInitialize(IntPtr hDec);
        /* AVDEC_SetWaterEable
         设置是否有水印
         */
        [DllImport("libavdecoder.dll")]
        public static extern void AVDEC_SetWaterEable(IntPtr hDec, bool bEnable);
        /// <summary>
        /// The int result is a status, and the header length is written into the caller's int
        /// through ref, which lets the caller size the array for AVDEC_GetFileHead. For example, if
        /// lpLength comes back as 40, allocate new byte[40] and pass nLen = 40. Check the status
        /// before trusting lpLength, because the managed int keeps its prior value if native code
        /// does not write it. A byte array is blittable, so it is pinned and passed as a pointer to
        /// its first element rather than copied.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetFileHeadLength(IntPtr hDec
            , ref int lpLength);
        /// <summary>
        /// nLen goes in as the buffer length and may come back as the bytes written. The byte array
        /// receives the header data.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetFileHead(IntPtr hDec
            , [Out] byte[] pHeadBuf
            , ref int nLen);
        /// <summary>
        /// bPriorRGB16 goes out as a 4-byte BOOL and applies to the whole hDec. AVDEC_OpenStream
        /// and AVDEC_OpenFile also accept a bPriorRGB16 that defaults to false. That default is
        /// fixed into the call site at compile time, so omitting the argument always sends false.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetDDrawParam(IntPtr hDec
            , bool bPriorRGB16);
        /// <summary>
        /// nInFrmType goes in by value and the answer is written into nOutFrmType through ref,
        /// while the int return is only a status. The numeric meaning of both frame type values is
        /// set by the native library.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetFrmType(IntPtr hDec
            , int nInFrmType
            , ref int nOutFrmType);

        /*------------------------------------------------操作图像通道相关函数-------------------------------------------*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenPlayHandle(IntPtr hDec
            , ref IntPtr lpHandle);
        /// <summary>
        /// Closes the channel handle that AVDEC_OpenPlayHandle wrote through its ref IntPtr. The
        /// handle goes in by value, so the caller's variable still holds the old pointer
        /// afterwards. Set it to IntPtr.Zero so that stream, file, mosaic, callback and snapshot
        /// functions are not called on it again.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_ClosePlayHandle(IntPtr lpHandle);
        /*用于回放时，指定回放窗口句柄*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetPlayWnd(IntPtr lHandle
            , IntPtr hWnd);
        /*调整窗口显示区域*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AdjustedWndRect(IntPtr lHandle);

        /*------------------------------------------------以下方法（异步输入）为回调的方式解码显示--------------------- nBufPoolSize（buff字节数）---------------------------------*/
        /*开通道输入数据 传入文件头数据*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenStream(
            IntPtr lHandle
            , byte[] pFileHeadBuf
            , UInt32 nSize, UInt32 nBufPoolSize
            , bool bPriorRGB16 = false);
        /*设置用于回放解码的缓冲区大小*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_StreamSetPlayBuffer(IntPtr lHandle
            , int nBufPoolSize);
        /*设置解码模式*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetStreamMode(IntPtr lHandle
            , uint nMode);
        /*设置数据参数 传入文件头数据*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetStreamAttr(
            IntPtr lHandle
            , byte[] pFileHeadBuf
            , UInt32 nSize);
        /*进入数据 传入文件头数据*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_InputStreamData(
            IntPtr lHandle
            , byte[] pBuf
            , UInt32 nSize);
        /// <summary>
        /// Takes a raw pointer, so binary frames with zero bytes pass intact. u64Stamp is the frame
        /// timestamp.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_InputFrameData(
            IntPtr lHandle
            , IntPtr pFrame
            , UInt32 lFrameLen
            , UInt32 lFrameType
            , UInt64 u64Stamp);
        /*关闭通道*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseStream(IntPtr lHandle);
        /*获取当前视频帧数据长度*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetVideoFrameNum(IntPtr lHandle
            , ref int lpNum);
        /*获取源缓存剩余数据*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetSourceBufferRemain(IntPtr lHandle
            , ref int lpRemain);
        /*重置缓存*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_ResetStream(IntPtr lHandle);
        /*设置解码延时时间*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetDelayTime(IntPtr lHandle
            , int dwMinMinsecond
            , int dwMaxMinsecond);

        /*-----------------------------------------以下全部参数方法用于打码设置---------------------------------------*/
        /*设置打码区域缩放比例,打码区域缩放比例范围是0-1*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetMosaicAreaScale(IntPtr lHandle
            , float fLeftTopHeightScale
            , float fLeftTopWidthScale
            , float fRightBottomHeightScale
            , float fRightBottomWidthScale); // 打码区右下角宽百分比
        /*设置当前打开的文件是否打码 0不打码 1打码*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetMosaicFlag(IntPtr lHandle
            , int nFlag = 1);
        /*设置打码强度 范围0-9 值越大，强度越强，0不打码，最低强度*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetMosaicLevel(IntPtr lHandle
            , int nLevel = 5);

        /*----------------------函数中的字符传输，如果有中文的话请使用ANSI编码格式   -----------------------------*/
        /*以下文件方法为文件解码显示*/
        /*打开通道，输入文件，传“全路径文件”*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenFile(
            IntPtr lHandle
            , [MarshalAs(UnmanagedType.LPStr)]string szFile
            , bool bPriorRGB16 = false);
        /// <summary>
        /// Pairs with AVDEC_OpenFile on the same lHandle, just as AVDEC_CloseStream pairs with
        /// AVDEC_OpenStream. AVDEC_Stop is a separate entry point, so halting decoding and closing
        /// the file are distinct calls for the caller. AVDEC_Play, AVDEC_Pause, AVDEC_OneByOne and
        /// AVDEC_SetPlayTime all act on a file opened this way.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseFile(IntPtr lHandle);
        /*开始文件解码*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_Play(IntPtr lHandle);
        /*停止文件解码*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_Stop(IntPtr lHandle);
        /*暂停文件解码	1为暂停，0恢复*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_Pause(
            IntPtr lHandle
            , int nPause);
        /*单帧播放*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OneByOne(IntPtr lHandle);
        /*文件播放速度*/
        // Rate,为数字型量： 1 -- 1/2 ... 2 --2 ...
        /*-----------------展示I帧---------------------*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_PlayOneIFrame(IntPtr lHandle
            , bool bBackward); // 0--轮询 1--手动
        /*展示I帧播放速度*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetPlayRate(IntPtr lHandle
            , int Rate);
        /*移动多少秒(单位：秒)获取偏移量 ,相对于第一帧偏移量*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetPlayTime(IntPtr lHandle
            , ref int lpMinSecond);
        /*移动多少秒(单位：秒)获取偏移量 ,相对于第一帧偏移量*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetPlayTime(IntPtr lHandle
            , int nMinSecond);
        /*设置结束播放回调*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetEndCallBack(IntPtr lHandle
            , IntPtr pUsr
            , EndCBFun endCBFun);

        /*--------------------播放声音函数：与OpenFile函数配合使用-------------------------------*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_PlaySound(IntPtr lHandle);
        /// <summary>
        /// Counterpart of AVDEC_PlaySound on the same lHandle. Channel sound is driven through
        /// lHandle here. The player from AVDEC_OpenAudioPlayer has its own switch,
        /// AVDEC_PlayAudioSound, and its own volume call, AVDEC_SetAudioVolume, and the two sets
        /// take different handles. AVDEC_SetVolume takes a 16-bit value, so a managed int must fit
        /// from -32768 to 32767 before the cast.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_StopSound(IntPtr lHandle);
        /*设置音量*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetVolume(
            IntPtr lHandle
            , [MarshalAs(UnmanagedType.I2)] Int16 nVolume);

        /*--------------------------------------------- 解码和显示的回调 -----------------------------------------------*/
        /*设置解码后图像回调* lHandle = 文件句柄 IntPtr*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetDecCallBack(
            IntPtr lHandle
            , IntPtr pUsr // 数据类型 T_YV12, T_RGB32, T_UYVY. 可以通过AVDEC_SetDDrawParam()，设置解码的图像类型
            , DecCBFun decCBFun);
        /// <summary>
        /// Registers the FUNUsrDataCB handler for lHandle. The marshaller turns the delegate into a
        /// native function pointer but does not keep the delegate alive. The caller must therefore
        /// hold it, for example in a field, for as long as native code may call it; otherwise the
        /// garbage collector can reclaim it and a later callback fails. pUsr is an opaque IntPtr,
        /// and the callback signature also carries a pUsr argument.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetUsrDataBack(
            IntPtr lHandle
            , IntPtr pUsr
            , FUNUsrDataCB fUNUsrDataCB);
        /*---测试设置显示的回调函数---*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetDisplayCallBack(
            IntPtr lHandle
            , IntPtr pUsr// 回调函数中的参数1为 gdi 图像指针
            , DisplayCBFun displayCBFun);

        /// <summary>
        /// Registers DecCBFunEx, whose first parameter is declared [In] ref byte. The callback
        /// therefore receives a reference to the first byte of the image block, and nSize says how
        /// many bytes belong to it. Reading the rest needs pointer access, for example fixed (byte*
        /// p = &amp;pBuf) followed by copying nSize bytes from p, not indexing a managed array. Its
        /// nStamp is an int, while DecCBFun and DisplayCBFun carry a UInt64 stamp. The same
        /// keep-alive rule holds as for the other callback registrations.
        /// </summary>
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetDecCBEx(
            IntPtr lHandle
            , IntPtr pUsr
            , DecCBFunEx decCBFunEx);
        /*设置源数据缓冲区内的数据量小于多少时产生回调(字节数)*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetSourceBufCallBack(
            IntPtr lHandle
            , int dwThreShold
            , SourceBufCBFun sourceBufCBFun
            , int dwUser
            , IntPtr pReserved);

        /*-------------------截图函数-------------------------*/
        /*截bmp图像*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CaptureBMP(
            IntPtr lHandle
            , [MarshalAs(UnmanagedType.LPStr)]string szBMPFile);
        /*截jpg图像，保存为szJPGFile*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CaptureJPEG(
            IntPtr lHandle
            , [MarshalAs(UnmanagedType.LPStr)]string szJPGFile);
        /*闪屏显示*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_FlashWnd(IntPtr lHandle);
        /*---设置播放的I帧---*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetPlayIFrame(IntPtr lHandle
            , bool bIFrame);
        /*---用于获取显示的时戳信息---硬解码---*/
        /* lHandle
           hdec 指针
           hreader 回放指针
           lpTimeStamp 指向时戳的指针
         返回操作状态
         AVDEC_NOERROR 成功
         AVDEC_EUNINIT 系统未初始化，没有调用 AVDEC_Initialize
         AVDEC_EINVALID_PARAM JPEG编码时数据缓冲区不为空*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetPlayStamp(IntPtr lHandle
            , ref UInt64 u64Stamp);
        /* 用于调整硬编码后的显示色彩参数*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetColorParams(IntPtr lHandle
            , int nBrightness
            , int nContrast
            , int nSaturation
            , int nHue
            , bool bDefault); // true表示恢复默认参数
        /* 获取当前的显示色彩参数;
         返回操作状态;
         AVDEC_NOERROR 成功
         AVDEC_EUNINIT 系统未初始化，没有调用 AVDEC_Initialize
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_GetColorParams(
            IntPtr lHandle
            , ref int pBrightness
            , ref int pContrast
            , ref int pSaturation
            , ref int pHue);
        /*增加点哟水印显示 硬解或软解上层自己实现画图*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_ShowOSDText(
            IntPtr lHandle
            , int nOsdIndex // OSD序列号
            , [MarshalAs(UnmanagedType.LPStr)]string szText
            , int nLeft // OSD放置的位置 左边距
            , int nTop // 上边距 
            , int nPos // 显示位置
            , uint clr); // 显示的颜色

        /*-----------------------------------------文件中搜索时间片-----------------------------------------------*/
        /*名字:制作录像文件查找的字符串
        输出参数:lpName用于制作录像文件查找的字符串
        输入参数:nChn　要查的通道,nType要查的类型,lpBeg查询开始时间,lpEnd查询结束时间

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EUNINIT
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_MakeRecName(
            IntPtr hDec
            , IntPtr lpBeg // 时间结构体
            , IntPtr lpEnd
            , int nChn
            , int nRecType
            , IntPtr szName);
        /*名字:搜索文件
         *输入参数:szFind 搜索字符串 AVDEC_MakeRecFileName生成的
         *返回参数:成功 返回搜索的文件个数 失败AVDEC_EUNINIT
         */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_MakeRecFind(
            IntPtr hDec
            , [MarshalAs(UnmanagedType.LPStr)]string szFind);

        /*-----------------------------------------------录像文件的格式化和解格式化--------------------------------------*/
        /*名字:打开一个写对象 
        输入参数:pDec解码器指针，szFile要写的文件名
        输出参数:lpWriter->写对象指针

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenWriter(
            IntPtr hDec
            , ref IntPtr lpWriter
            , [MarshalAs(UnmanagedType.LPStr)] string szFile);
        /*名字:设置文件头 
        输入参数:lWriter->写对象指针，pHead->指向头数据的指针，nLen头数据长度
        输出参数:无

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetFileHead(
            IntPtr lWriter
            , byte[] pHead // 头数据指针
            , int nLen); // 头数据长度
        /*名字:写入帧数据 
        输入参数:lWriter->写对象指针
        pFrame->指向帧数据的指针
        nFrmLen帧数据长度
        nFrmType帧类型，I帧-1，P和B帧-0
        ulPts帧时间，精度微秒
        输出参数:lpBegPos->帧开始位置
        lpEndPos->帧结束位置

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM     
        加密时，数据长度不能超过配置的加密长度
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_WriteFrame(
            IntPtr lWriter
            , byte[] pFrame
            , int nFrmLen
            , int nFrmType
            , long ulPts
            , ref int lpBegPos
            , ref int lpEndPos);
        /*名字:关闭写对象
        输入参数:lWriter->写对象指针
        输出参数:无
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseWriter(IntPtr lWriter);

        /*名字:打开一个读对象 
        输入参数:pDec解码器指针，szFile该文件名称
        输出参数:lpReader->读对象指针

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        AVDEC_NON_INDEX 无索引
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenReader(
            IntPtr hDec
            , ref IntPtr lpReader
            , [MarshalAs(UnmanagedType.LPStr)] string szFile);
        /*名字:读取时间偏移量
        输入参数:lReader->读对象指针，nMinSecond第几分钟
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_ReadTimeOffset(IntPtr lReader
            , int nMinSecond
            , ref int lpOffset);
        /*名字:关闭读对象
        输入参数:lReader->读对象指针
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseReader(IntPtr lReader);

        /*---------------------------------------- 音频相关函数 ----------------------------------------------------*/
        /*名字:打开一个音频解码器
        输入参数:pDec解码器指针
        输出参数:lpAudioDecoder->音频解码指针

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenAudioDecoder(IntPtr hDec
            , ref IntPtr lpAudioDecoder);
        /*名字:输入音频头部
        输入参数:lAudioDecoder->音频解码指针，pInBuffer->音频头部，nInLen->音频头部长度
        输出参数:none

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioDecoderHead(
            IntPtr lAudioDecoder
            , byte[] pInBuffer
            , int nInLen);
        /*名字:获取音频格式
        输入参数:lAudioDecoder->音频解码指针
        输出参数:lpChannel通道数
        lpSamplesPerSec采样率
        lpAvgBytesPerSec字节率
        lpBitsPerSample采样精度

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioDecoderWaveFormat(
            IntPtr lAudioDecoder
            , ref int lpChannel
            , ref int lpSamplesPerSec
            , ref int lpAvgBytesPerSec
            , ref int lpBitsPerSample);
        /*名字:输入一帧音频，解码输出
        输入参数:lAudioDecoder->音频解码指针，pInBuffer->音频输入缓冲区，nInLen->音频输入缓冲区长度
        输出参数:lpOutLen->音频输出缓冲区

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioDecoderFrame(
            IntPtr lAudioDecoder
            , byte[] pInBuffer
            , int nInLen
            , [Out] byte[] pOutBuffer
            , ref int lpOutLen);
        /*名字:关闭一个音频解码器
        输入参数:lAudioDecoder->音频解码指针
        输出参数:none

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseAudioDecoder(IntPtr lAudioDecoder);

        /*打开打音频编码器*/
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenAudioEncoder(
            IntPtr hDec
            , ref IntPtr lpAudioEncoder
            , int nEncType); // 编码算法ADPCM
        /*名字:输出音频编码头部
        输入参数:none
        输出参数:pOutBuffer->音频编码头部，lpOutLen->音频编码头部长度

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioEncoderHead(
            IntPtr lAudioEncoder
            , [Out] byte[] pOutBuffer
            , ref int lpOutLen);
        /*名字:输入一帧音频，编码输出
        输入参数:lAudioDecoder->音频编码指针，pInBuffer->音频输入缓冲区，nInLen->音频输入缓冲区长度
        输出参数:pOutBuffer->音频输出缓冲区

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioEncoderFrame(
            IntPtr lAudioEncoder
            , byte[] pInBuffer
            , int nInLen
            , [Out] byte[] pOutBuffer
            , ref int lpOutLen);
        /*名字:输入一帧音频，编码输出
        输入参数:lAudioDecoder->音频编码指针，pInBuffer->音频输入缓冲区，lpInLen->音频输入缓冲区长度
        输出参数:lpInLen->输入数据比输出数据大，输出出参数
        pOutBuffer->音频输出缓冲区

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_AudioEncOneFrame(
            IntPtr lAudioEncoder
            , byte[] pInBuffer
            , ref int lpInLen
            , [Out] byte[] pOutBuffer
            , ref int lpOutLen);
        /*名字:关闭音频编码器
        输入参数:lAudioDecoder->音频编码指针
        输出参数: none
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseAudioEncoder(IntPtr lAudioEncoder);

        /*名字:打开一个音频播放器
        输入参数:pDec解码器指针
        输出参数:lpAudioPlayer->播放器指针

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_OpenAudioPlayer(IntPtr hDec
            , ref IntPtr lpAudioPlayer);
        /*名字:输入音频头数据
        输入参数:lAudioPlayer->播放器指针，pAudioData音频头数据指针，nDataLen音频头数据长度
        输出参数:none
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_InputAudioHead(
            IntPtr lAudioPlayer
            , byte[] pAudioData
            , int nDataLen);
        /*名字:播放一帧音频
        输入参数:lAudioPlayer->播放器指针，pAudioData音频输入缓冲区，nDataLen音频输入缓冲区长度
        输出参数:none
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_InputAudioData(
            IntPtr lAudioPlayer
            , byte[] pAudioData
            , int nDataLen
            , UInt64 u64Stamp);
        /*名字:设置软解码音频音量
        输入参数:lAudioPlayer->播放器指针，wVolume要设置的音量
        输出参数:none
        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_SetAudioVolume(IntPtr lAudioPlayer, Int16 wVolume);

        /*名字:播放器声音控制
        输入参数:lAudioPlayer->播放器指针，bOpen为BOOL值，为TRUE打开声音，为FALSE关闭声音
        输出参数:none

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_PlayAudioSound(IntPtr lAudioPlayer
            , bool bOpen);
        /*名字:重置播放器
        输入参数:lAudioPlayer->播放器指针
        输出参数:none

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_ResetAudioPlayer(IntPtr lAudioPlayer);
        /*名字:关闭音频播放器
        输入参数:lAudioPlayer->播放器指针
        输出参数:none

        返回参数:成功：AVDEC_NOERROR
        失败：查看GetError,可能的返回值为AVDEC_ENOINIT,AVDEC_EINVALID_PARAM,AVDEC_EOUTOFMEM
        */
        [DllImport("libavdecoder.dll")]
        public static extern int AVDEC_CloseAudioPlayer(IntPtr lAudioPlayer);
    }
}
