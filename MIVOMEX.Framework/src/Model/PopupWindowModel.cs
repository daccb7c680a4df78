namespace MIVOMEX.Framework.Model
{
    /// <summary>
    /// Payload of <see cref="Event.ShowPopupEvent"/>: the kind of window to open and the view model
    /// it shows.
    /// </summary>
    public class PopupWindowModel
    {
        /// <summary>
        /// A <see cref="PopupWindowType"/> value.
        /// </summary>
        public int WindowType { get; set; }

        public object Vm { get; set; }
    }
}
