namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Data context of the about window.
    /// </summary>
    public class SoftwareInfoViewModel : BaseDialogViewModel
    {
    }
}
