/*
 * Main window whose view model is supplied by MEF import. Once its native handle exists, it
 * attaches itself as a child of the window handle held in AppDataContext.
 */
using System;
using System.ComponentModel.Composition;
using MIVOMEX.Framework.Api;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [Export]
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MEF sets this import, and the setter forwards the view model to DataContext.
        /// </summary>
        [Import]
        MainWindowViewModel Vm
        {
            set { DataContext = value; }
        }

        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            var appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            // SourceInitialized is the first point at which the HWND exists, so the window is
            // re-parented under the host window here.
            Win32Api.SetParent(helper.Handle, new IntPtr(appDataContext.MainWindowHandle));
        }
    }
}
