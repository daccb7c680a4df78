using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// A check box entry that stands for one bit of a mask: the checked entries set their BitIndex.
    /// </summary>
    public class BitCheckKeyValueModel : KeyValueModel
    {
        public int BitIndex { get; set; }

        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
