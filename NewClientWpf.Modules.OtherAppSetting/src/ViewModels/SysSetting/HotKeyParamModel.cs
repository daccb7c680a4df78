using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    /// The snapshot hot key page: whether the hot key is on and the key combination shown, e.g.
    /// "Ctrl + S".
    /// </summary>
    public class HotKeyParamModel : ObservableBase
    {
        private bool _enableSnapshotHotKey;
        private string _snapshotHotKey;

        public bool EnableSnapshotHotKey
        {
            get { return _enableSnapshotHotKey; }
            set { Set(() => EnableSnapshotHotKey, ref _enableSnapshotHotKey, value); }
        }

        public string SnapshotHotKey
        {
            get { return _snapshotHotKey; }
            set { Set(() => SnapshotHotKey, ref _snapshotHotKey, value); }
        }
    }
}
