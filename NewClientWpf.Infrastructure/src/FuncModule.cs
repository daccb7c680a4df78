namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// A function module shown in the module tool bar, as declared by a FuncModuleAttribute of a
    /// module assembly.
    /// </summary>
    public class FuncModule : ObservableBase
    {
        private string _moduleName;
        public string ModuleName { get => _moduleName; set => Set(() => ModuleName, ref _moduleName, value); }
        private string _moduleUiNameKey;
        public string ModuleUiNameKey { get => _moduleUiNameKey; set => Set(() => ModuleUiNameKey, ref _moduleUiNameKey, value); }
        private string _moduleDesc;
        public string ModuleDesc { get => _moduleDesc; set => Set(() => ModuleDesc, ref _moduleDesc, value); }
        private int _moduleType;
        /// <summary>0 a tool bar module, 1 a module of the more menu.</summary>
        public int ModuleType { get => _moduleType; set => Set(() => ModuleType, ref _moduleType, value); }
        private int _moduleIndex;
        public int ModuleIndex { get => _moduleIndex; set => Set(() => ModuleIndex, ref _moduleIndex, value); }
        private int _level;
        public int Level { get => _level; set => Set(() => Level, ref _level, value); }
        private string _permissionCode;
        public string PermissionCode { get => _permissionCode; set => Set(() => PermissionCode, ref _permissionCode, value); }
        private string _xmlCode;
        public string XmlCode { get => _xmlCode; set => Set(() => XmlCode, ref _xmlCode, value); }
        private string _normalIconUri;
        public string NormalIconUri { get => _normalIconUri; set => Set(() => NormalIconUri, ref _normalIconUri, value); }
        private string _mouseOverIconUri;
        public string MouseOverIconUri { get => _mouseOverIconUri; set => Set(() => MouseOverIconUri, ref _mouseOverIconUri, value); }
        private string _checkedIconUri;
        public string CheckedIconUri { get => _checkedIconUri; set => Set(() => CheckedIconUri, ref _checkedIconUri, value); }
        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => Set(() => IsSelected, ref _isSelected, value); }
    }
}
