namespace MIVOMEX.Framework
{
    /// <summary>
    /// Kinds of popup window a <see cref="Model.PopupWindowModel"/> asks for (its WindowType).
    /// </summary>
    public enum PopupWindowType
    {
        /// <summary>
        /// A warning or confirmation: title, message, confirm and cancel.
        /// </summary>
        WarningWindow = 1,

        /// <summary>
        /// A window whose view model the sender supplies.
        /// </summary>
        UserCustom = 2
    }
}
