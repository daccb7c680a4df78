namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Values of PopupWindowModel.WindowType: 1 message, 2 warning, 3 error, 4 confirmation, 5
    /// notification that closes by itself, 6 countdown.
    /// </summary>
    public static class PopupWindowType
    {
        public const int Message = 1;
        public const int Information = 1;
        public const int Warning = 2;
        public const int SettingDialog = 2;
        public const int Error = 3;
        public const int SimpleWindow = 4;
        public const int SimpleType = 4;
        public const int RegularClose = 5;
        public const int KickUser = 6;
    }
}
