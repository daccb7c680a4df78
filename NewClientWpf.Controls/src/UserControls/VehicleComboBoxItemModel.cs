using NewClientWpf.Infrastructure;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// One entry of the vehicle search box: a device (or, for the group fallback, a group whose
    /// nID stands in DevId) and the "name(id)" text the box shows.
    /// </summary>
    public class VehicleComboBoxItemModel : ObservableBase
    {
        private string _devId;
        private string _devName;
        private string _devNameID;

        public string DevId
        {
            get { return _devId; }
            set { Set(() => DevId, ref _devId, value); }
        }

        public string DevName
        {
            get { return _devName; }
            set { Set(() => DevName, ref _devName, value); }
        }

        public string DevNameID
        {
            get { return _devNameID; }
            set { Set(() => DevNameID, ref _devNameID, value); }
        }
    }
}
