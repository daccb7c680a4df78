using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    /// <summary>
    /// One row of the alarm type list: ID is the bit of the 64-bit alarm flag, as text, and is the
    /// row's check box label.
    /// </summary>
    public class StandardOptionModel : ObservableBase
    {
        private string _id;
        public string ID
        {
            get { return _id; }
            set { Set(() => ID, ref _id, value); }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }
    }
}
