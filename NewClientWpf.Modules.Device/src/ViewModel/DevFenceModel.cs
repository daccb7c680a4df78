using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One row of the fence list (on the terminal or in the system): the fence id and name, its type
    /// code (2 rectangle, 3 polygon, 4/9 line, 10 circle) and shown text, its alarm text and the row check.
    /// </summary>
    public class DevFenceModel : ObservableBase
    {
        private bool _isChecked;
        public bool IsChecked { get { return _isChecked; } set { Set(() => IsChecked, ref _isChecked, value); } }

        public uint Id { get; set; }
        public string FenceName { get; set; }
        public string FenceType { get; set; }
        public int iFenceType { get; set; }
        public string AlarmDes { get; set; }
    }
}
