using System;
using System.Runtime.InteropServices;

// 时间2019-7-29 11:09:57
// 描述： 浏览器插件c#引用包
namespace NewClientWpf.Apis
{
    /// <summary>
    /// Static P/Invoke surface for the embedded browser plugin. Every export here is StdCall, and
    /// all but the plain-handle calls take a browser handle produced by
    /// PLUGIN_BROWSER_CreateBrowser, so that must succeed before any other browser call.
    /// </summary>
    public class LibPluginCef
    {
        #region 回调函数"指针"
        /// <summary>
        /// The native side calls these delegates through plain function pointers, so the delegate
        /// instance passed in must be kept referenced for as long as the plugin may call it; a
        /// collected delegate leaves the native side calling freed memory.
        /// </summary>
        public delegate void FUNJSFuncResultCB(IntPtr szFunc, IntPtr pUser);
        /// <summary>
        /// pParams points to nParamCount native argument records and pReturn is a native slot for
        /// the result; both stay owned by the plugin and are only valid during the callback.
        /// </summary>
        public delegate void FUNJSFuncInvokeCB(IntPtr szFunc, int nParamCount, IntPtr pParams, IntPtr pReturn, IntPtr pUser);
        /// <summary>
        /// Same shape as the JS invoke callback but keyed by an event type string; pParams and
        /// pReturn are native memory valid only inside the call.
        /// </summary>
        public delegate void FUNBrowserEventCB(IntPtr szType, int nParamCount, IntPtr pParams, IntPtr pReturn, IntPtr pUsr);

        #endregion

        /// <summary>
        /// Values passed as nType to PLUGIN_BROWSER_SetProxyServer; they must match the 0/1/2
        /// numbering stated on that import.
        /// </summary>
        private const int PROXY_SERVER_TYPE_HTTP = 0;	// 代理服务器类型 --- http
        private const int PROXY_SERVER_TYPE_HTTPS = 1;	// 代理服务器类型 --- https
        private const int PROXY_SERVER_TYPE_SOCKS = 2; // 代理服务器类型 --- socks5


        #region Dll导出函数声明
        /// <summary>
        /// 修改路径时注意"操作" -《 "判断生成类型" - 复制到输出目录 - 始终复制 》中的语句。
        /// </summary>
        const string cefDllPath = "plugin\\browser\\cef\\libPluginCef.dll";

        /// <summary>
        /// 初始化浏览器插件
        /// </summary>
        /// <returns>非0数值失败！</returns> 
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_Initialize();

        /// <summary>
        /// 反初始化浏览器插件
        /// </summary>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_UnInitialize();

        /// <summary>
        ///  创建浏览器视图
        /// </summary>
        /// <param name="hParentWnd">[in] 宿主窗口句柄</param>
        /// <param name="lpHandle">[out] 浏览器句柄描述符</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_CreateBrowser(IntPtr hParentWnd, ref IntPtr lpHandle);

        /// <summary>
        /// 销毁浏览器
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_DestroyBrowser(IntPtr lHandle);


        /// <summary>
        ///  获取浏览器窗口 本地浏览器时，句柄不能空，否则崩溃
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <param name="pHwnd">[in out] 浏览器窗口</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_GetBrowserHwnd(IntPtr lHandle, IntPtr pHwnd);

        /// <summary>
        /// 加载URL  字符串指针指向的是一个结构体
        /// </summary>
        /// <param name="lHandle"></param>
        /// <param name="szURL"></param>
        /// <returns></returns>
        [DllImport(cefDllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_LoadURL(IntPtr lHandle, string szURL);

        /// <summary>
        ///  加载当前页面
        /// </summary>
        /// <param name="lHandlee">[in] 浏览器句柄描述符</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_Reload(IntPtr lHandlee);

        /// <summary>
        /// 检测页面是否加载完成
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_IsLoadComplete(IntPtr lHandle);

        /// <summary>
        ///  调整浏览器大小
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <returns>非0数值失败</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_MoveWnd(IntPtr lHandle);

        /// <summary>
        /// 调用浏览器JS方法
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <param name="szFunc">[in]JS方法名称</param>
        /// <param name="nParamCount">[in]参数个数</param>
        /// <param name="pParams">[in]参数指针 ， 参数结构体对象指针</param>
        /// <param name="pResult">[out]返回值 --- 字符串指针 // 不需要返回值，那么这个参数随便设一个值，否则崩溃 // 需要返回值，这个参数可以设置一个东西，否则崩溃， 最好 null</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_CallJScriptFunc(IntPtr lHandle, string szFunc, Int32 nParamCount, IntPtr pParams, IntPtr pResult);


        /// <summary>
        ///  调用浏览器JS方法
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <param name="szFunc">[in] JS方法名称</param>
        /// <param name="nParamCount">[in] 参数个数</param>
        /// <param name="pParams">[in] 参数指针 ， 参数结构体对象指针</param>
        /// <param name="pUsr">[in] 保持和回调函数参数一致， 直接传空即可。</param>
        /// <param name="pfnCB">[in] JS回调函数指针</param>
        /// <returns></returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_AsyncCallJScriptFunc(IntPtr lHandle, string szFunc, Int32 nParamCount, IntPtr pParams, IntPtr pUsr, FUNJSFuncResultCB pfnCB);

        /// <summary>
        /// 设置JS函数回调函数
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄描述符</param>
        /// <param name="pUsr">[in] 用户数据</param>
        /// <param name="pfnCB">[in] JS函数回调函数</param>
        /// <returns>非0数值失败！</returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_SetJSNativeFuncInvokeCB(IntPtr lHandle, IntPtr pUsr, FUNJSFuncInvokeCB pfnCB);


        /// <summary>
        /// 设置浏览器代理服务器
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄</param>
        /// <param name="nType">[in] 代理服务器类型（0Http,1Https,2Socks）</param>
        /// <param name="nPort">[in] 端口号</param>
        /// <param name="szHost">[in] 代理服务器地址</param>
        /// <param name="szUserName">[in] 用户名</param>
        /// <param name="szPassword">[in] 密码</param>
        /// <returns></returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_SetProxyServer(
            IntPtr lHandle,
            Int32 nType,
            Int32 nPort,
            string szHost,
            string szUserName = null,
            string szPassword = null);

        /// <summary>
        /// 页面向后浏览一个
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄</param>
        /// <returns></returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_GoBack(IntPtr lHandle);


        /// <summary>
        /// 页面向前浏览一个
        /// </summary>
        /// <param name="lHandle">[in] 浏览器句柄</param>
        /// <returns></returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_GoForward(IntPtr lHandle);

        /// <summary>
        /// 设置js调c#回调函数
        /// </summary>
        /// <param name="lHandle"></param>
        /// <param name="pUsr"></param>
        /// <param name="pfnCB"></param>
        /// <returns></returns>
        [DllImport(cefDllPath, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PLUGIN_BROWSER_SetBrowserEventCB(IntPtr lHandle, IntPtr pUsr, FUNBrowserEventCB pfnCB);
        #endregion
    }
}
