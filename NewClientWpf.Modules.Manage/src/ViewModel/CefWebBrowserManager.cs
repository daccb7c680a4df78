/*
 * Drives the native LibPluginCef plugin, which embeds browsers into Windows Forms control handles.
 * The plugin is initialized on the first OpenUrl or OpenUrlRepeat and uninitialized when
 * ClosingShellEvent fires. OpenUrl makes a new browser per call, tracks it in dicWinCef and lets a
 * one second UI timer poll it until loaded. OpenUrlRepeat reuses one browser and polls on a pool
 * thread. Both report completion through OnLoadFinish with the window handle, and browser events
 * pass their first parameter to OnLoadUrl.
 */
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using log4net;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Reflection;

namespace NewClientWpf.Modules.Manage.ViewModel
{
    [Export(typeof(CefWebBrowserManager))]
    public class CefWebBrowserManager
    {
        /// <summary>
        /// Out slot reused by every CreateCefBrowser call. The value is copied into dicWinCef right
        /// after, so only the latest browser remains here.
        /// </summary>
        IntPtr _cefLibPointer = IntPtr.Zero;
        /// <summary>
        /// The one browser OpenUrlRepeat reuses; zero means none exists yet.
        /// </summary>
        IntPtr _cefRepeatLibPointer = IntPtr.Zero;
        IntPtr _pluginPointer = IntPtr.Zero;
    

        IEventAggregator _eventAggregator;
        DeviceManager _devManager;

        /// <summary>
        /// Delegates handed to native code are kept here so the garbage collector does not reclaim
        /// them while the plugin can still call them.
        /// </summary>
        List<LibPluginCef.FUNJSFuncInvokeCB> lsJsFunc = new List<LibPluginCef.FUNJSFuncInvokeCB>();
        List<LibPluginCef.FUNBrowserEventCB> lsFuncBrowserEvent = new List<LibPluginCef.FUNBrowserEventCB>();
  

        /// <summary>
        /// Maps each window handle to the browser pointer for OpenUrl browsers still loading.
        /// </summary>
        Dictionary<IntPtr, IntPtr> dicWinCef = new Dictionary<IntPtr, IntPtr>();

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so OnLoadFinish from Timer_Tick runs
        /// there.
        /// </summary>
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        [Import]
        ILog _logger;

        public Action<String> OnLoadUrl { get; set; }
        public Action<IntPtr> OnLoadFinish { get; set; }
   

        public void LoadCefDll(bool init)
        {
            // false does nothing; OpenUrl and OpenUrlRepeat reach this only once, through hasInit.
            if (init)
            {
                CefInit();
                timer.Interval = 1000;
                timer.Tick += Timer_Tick;
                // The plugin is released when the client closes.
                if (_eventAggregator == null) _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                // Subscribed on the publisher thread with a strong reference, so UnInitialize runs
                // synchronously while the shell closes.
                _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(OnCloseShell, ThreadOption.PublisherThread, true);
            }

        }


        bool hasInit = false;

        private void OnCloseShell(bool b)
        {
            UnInitialize();
        }



        private void Timer_Tick(object sender, EventArgs e)
        {
            IntPtr winHandle = IntPtr.Zero;
            var lsRemove = new List<IntPtr>();
            foreach (var d in dicWinCef)
            {
                // A return of 0 counts as load complete; each finished browser is reported once,
                // then dropped.
                var i = LibPluginCef.PLUGIN_BROWSER_IsLoadComplete(d.Value);
                if (i == 0)
                {
                    winHandle = d.Key;
                    OnLoadFinish?.Invoke(winHandle);
                    
                    lsRemove.Add(winHandle);
                }
                
            }

            // Removal waits until after the loop because a Dictionary cannot be changed while it
            // is enumerated. The timer keeps ticking on an empty dictionary; only UnInitialize
            // stops it.
            foreach (var f in lsRemove)
            {

                if (f != IntPtr.Zero)
                {
                    if (dicWinCef.Keys.Contains(f))
                    {
                        dicWinCef.Remove(f);
                    }
                }
            }
        }

        public void CreateCefBrowser(IntPtr winHandle)
        {
            LibPluginCef.PLUGIN_BROWSER_CreateBrowser(winHandle, ref _cefLibPointer);
            // Dictionary.Add throws if the same handle is registered twice, so one control gets
            // one OpenUrl browser.
            dicWinCef.Add(winHandle, _cefLibPointer);
        }

        public void OpenWeb(IntPtr winHandle, string url)
        {
          
                // An unknown handle yields the default pair, whose value is IntPtr.Zero, and the
                // call then does nothing.
                var ptr = dicWinCef.FirstOrDefault(x => x.Key == winHandle).Value;

            if (ptr != IntPtr.Zero)
            {
                LibPluginCef.FUNJSFuncInvokeCB fUNJSFuncInvokeCB = new LibPluginCef.FUNJSFuncInvokeCB(CurrFUNJSFuncInvokeCB);


                lsJsFunc.Add(fUNJSFuncInvokeCB);

                LibPluginCef.PLUGIN_BROWSER_SetJSNativeFuncInvokeCB(
                    ptr,
                    IntPtr.Zero,
                    fUNJSFuncInvokeCB);

                LibPluginCef.PLUGIN_BROWSER_LoadURL(ptr, url);
                // Starting a timer that is already running changes nothing, so browsers opened
                // together share one poll.
                timer.Start();
            }
        }


        private void CurrFUNJSFuncInvokeCB(IntPtr szFunc, int nParamCount, IntPtr pParams, IntPtr pReturn, IntPtr pUser)
        {
            var strFunc = Marshal.PtrToStringAuto(szFunc);
            var pms = Marshal.GetObjectsForNativeVariants(pParams, nParamCount);

            if ((strFunc.Contains("getVideo")) && pms.Count() > 0)
            {
            }
            else if (strFunc.Contains("getStatus"))
            {

                var status = pms.Count();
            }
        }

        public void UnInitialize()
        {
            // Zeroing the repeat pointer makes the next OpenUrlRepeat create a fresh browser.
            _cefRepeatLibPointer = IntPtr.Zero;
            timer.Stop();
            LibPluginCef.PLUGIN_BROWSER_UnInitialize();
        }

        public void CefInit()
        {
            LibPluginCef.PLUGIN_BROWSER_Initialize();
        }
   

        /// <summary>
        /// 打开URl
        /// </summary>
        public void OpenUrl(System.Windows.Forms.UserControl winHost, string url)
        {
            if (_logger == null)
            {
                _logger = ServiceLocator.Current.GetInstance<ILog>();
            }

            if (_eventAggregator == null)
            {
                _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            }


            if (!hasInit)
            {
                hasInit = true;
                LoadCefDll(true);
            }
            // Each call makes a new browser for the control's handle, registers it in dicWinCef
            // and leaves it to the timer.
            CreateCefBrowser(winHost.Handle);
            OpenWeb(winHost.Handle, url);
        }

        void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = msg
            });
        }


        /// <summary>
        /// 打开URl 不重复打开
        /// </summary>
        public void OpenUrlRepeat(System.Windows.Forms.UserControl winHost, string url)
        {
            if (_logger == null)
            {
                _logger = ServiceLocator.Current.GetInstance<ILog>();
            }
            // Listeners see an empty url before the new load begins.
            OnLoadUrl?.Invoke(string.Empty);
            _logger.Debug("Repeat Open Url ;" + url);
            if (!hasInit)
            {
                hasInit = true;
                LoadCefDll(true);
            }
            // The browser is bound to the first control's handle. Later calls load into it
            // whatever control they pass, and winHost.Handle only tags OnLoadFinish.
            if (_cefRepeatLibPointer == IntPtr.Zero)
            {
                LibPluginCef.PLUGIN_BROWSER_CreateBrowser(winHost.Handle, ref _cefRepeatLibPointer);
                LibPluginCef.FUNBrowserEventCB btnCB = OnFUNBrowserEvent;

                lsFuncBrowserEvent.Add(btnCB);
                LibPluginCef.PLUGIN_BROWSER_SetBrowserEventCB(
                    _cefRepeatLibPointer,
                    IntPtr.Zero,
                    btnCB);
            }

            IntPtr winHandle = winHost.Handle;
            // Polls once a second on a pool thread with no timeout, and OnLoadFinish is raised on
            // that thread, so handlers must marshal to the UI themselves. The poll starts before
            // LoadURL, but its first check comes a second later.
            Task.Factory.StartNew(() => {
                int ret=1;
                do{
                    
                    System.Threading.Thread.Sleep(1000);
                    ret = LibPluginCef.PLUGIN_BROWSER_IsLoadComplete(_cefRepeatLibPointer);
                    if (ret == 0)
                    {
                        OnLoadFinish?.Invoke(winHandle);
                        return;
                    }
                }while (ret != 0);
            });
            LibPluginCef.PLUGIN_BROWSER_LoadURL(_cefRepeatLibPointer, url);

          
           
        }



        private void OnFUNBrowserEvent(IntPtr szType, int nParamCount, IntPtr pParams, IntPtr pReturn, IntPtr pUsr)
        {
            // The event type is read but not used; every event with parameters forwards the text
            // of its first one to OnLoadUrl.
            var t = Marshal.PtrToStringAuto(szType);

            var pms = Marshal.GetObjectsForNativeVariants(pParams, nParamCount);

            if (pms != null && pms.Count() > 0)
            {
                OnLoadUrl?.Invoke(pms[0].ToString());
            }
        }



      

    }
}
