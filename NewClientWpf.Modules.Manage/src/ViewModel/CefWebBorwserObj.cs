/*
 * Plain data holder that groups a Windows Forms host, a browser's reflected type, method and
 * instance, and a url, with no behavior of its own.
 */
using System;
using System.Windows.Forms.Integration;
using System.Reflection;

namespace NewClientWpf.Modules.Manage.ViewModel
{
    public class CefWebBorwserObj
    {
        public System.Windows.Forms.Integration.WindowsFormsHost WinFormHost { get; set; }

        public Type BrowserType { get; set; }

        public MethodInfo MedthInfo { get; set; }

        public object BrowserObj { get; set; }

        public string Url { get; set; }
    }
}
