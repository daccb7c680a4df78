using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    /// <summary>
    /// Popup kinds of the upgrade list's confirmations.
    /// </summary>
    public static class CommonDef
    {
        public static class PopupType
        {
            /// <summary>
            /// The confirm/cancel window.
            /// </summary>
            public const int Window = PopupWindowType.SimpleWindow;
        }
    }
}
