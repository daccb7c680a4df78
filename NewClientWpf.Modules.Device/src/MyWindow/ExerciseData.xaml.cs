/*
 * Dialog that shows driving data for one device. The devID constructor builds a
 * Jt2019DrivingDataCollectionViewModel for that ID and binds it. The parameterless one only loads
 * the XAML and sets no DataContext.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// ExerciseData.xaml 的交互逻辑
    /// </summary>
    public partial class ExerciseData : BaseDialog
    {
        private string DevID;
        public ExerciseData()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Write-only: assigning the view model replaces DataContext, so the XAML bindings resolve
        /// against it.
        /// </summary>
        Jt2019DrivingDataCollectionViewModel VM { set => DataContext = value; }

        public ExerciseData(string devID)
        {
            InitializeComponent();
            DevID = devID;
            VM = new Jt2019DrivingDataCollectionViewModel(devID);

        }


    }
}
