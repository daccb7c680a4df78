using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Base of the rows whose location text is first the coordinates and is replaced by the address
    /// once it has been looked up; HasGetDetailAddr tells that the lookup is done.
    /// </summary>
    public class AddrDetailBaseModel : ObservableBase
    {
        private string _location;
        public string Location { get => _location; set => Set(() => Location, ref _location, value); }
        private bool _hasGetDetailAddr;
        public bool HasGetDetailAddr { get => _hasGetDetailAddr; set => Set(() => HasGetDetailAddr, ref _hasGetDetailAddr, value); }
    }
}
