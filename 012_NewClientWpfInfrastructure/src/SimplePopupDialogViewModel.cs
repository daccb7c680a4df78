namespace NewClientWpf.Infrastructure
{
    public class SimplePopupDialogViewModel
    {
    }
}
