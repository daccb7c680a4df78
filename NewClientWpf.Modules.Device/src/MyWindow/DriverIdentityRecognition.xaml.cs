using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// DriverIdentityRecognition.xaml 的交互逻辑
    /// </summary>
    public partial class DriverIdentityRecognition : BaseDialog
    {
        private bool isFirstLoad = true;
        private bool isBalckList;
        /// <summary>
        /// When isBlackList is true the blacklist tab is selected on the first load.
        /// </summary>
        public DriverIdentityRecognition(string strId, bool isBlackList = false)
        {
            this.InitializeComponent();
            VM = new DriverIdentityRecognitionViewModel(strId, isBlackList);
            isBalckList = isBlackList;
            this.Loaded += DriverIdentityRecognition_Loaded;
            VM.OnNoChecked = () =>
            {
            };
        }

        void DriverIdentityRecognition_Loaded(object sender, RoutedEventArgs e)
        {
            // Caps the height at 820, or the work-area height minus 10 on smaller screens; with a
            // 768-high work area the height becomes 758. This runs on every Loaded.
            Height = Math.Min(820, SystemParameters.WorkArea.Size.Height - 10);
            // isFirstLoad is cleared only in the blacklist case.
            if (isFirstLoad)
            {
                if (isBalckList)
                {
                    tabBlacklist.IsSelected = true;
                    isFirstLoad = false;
                }
            }
        }

        private DriverIdentityRecognitionViewModel VM
        {
            get { return (DriverIdentityRecognitionViewModel)DataContext; }
            set { this.DataContext = value; }
        }


        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Copies the header checkbox state to every blacklist row; an indeterminate state
            // counts as unchecked.
            foreach (var item in VM.BlacklistLibraryData)
            {
                item.IsChecked = ((CheckBox)sender).IsChecked == true;
            }
        }
    }
}
