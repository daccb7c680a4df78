using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Driving recorder data collection (the record types of the 2012 and 2021 standards); the
    /// device tree sets its Jt2019DrivingDataCollectionViewModel as the DataContext.
    /// </summary>
    public partial class Jt2019DrivingDataCollectionView : BaseDialog
    {
        public Jt2019DrivingDataCollectionView()
        {
            InitializeComponent();
        }
    }
}
