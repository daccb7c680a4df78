namespace MIVOMEX.Framework.Model.UIKit
{
    /// <summary>
    /// Dialog kinds for <see cref="PopupWindowModel.WindowType"/>.
    /// </summary>
    public static class DialogType
    {
        /// <summary>
        /// A message with confirm and cancel buttons, shown by the warning window.
        /// </summary>
        public const int ConfirmCancel = (int)PopupWindowType.WarningWindow;
    }
}
