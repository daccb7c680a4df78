/*
 * A modal export dialog whose native owner is set to the track main window; its data context is
 * supplied by whoever opens it.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using NewClientWpf.Controls;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.TrackSideBar.View
{
    /// <summary>
    /// ExportTrackDataView.xaml 的交互逻辑
    /// </summary>
    public partial class ExportTrackDataView : BaseDialog
    {
        public ExportTrackDataView()
        {
            InitializeComponent();
            var windowInteropHelper = new WindowInteropHelper(this)
            {
                Owner = new IntPtr(AppHelper.Instance.TrackMainWindowHandle)
            };
        }
    }
}
