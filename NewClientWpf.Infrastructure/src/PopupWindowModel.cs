namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Asks the shell for a popup window: WindowType (a PopupWindowType value) picks the window, Vm
    /// is its data context.
    /// </summary>
    public class PopupWindowModel
    {
        public int WindowType { get; set; }
        public object Vm { get; set; }
    }
}
