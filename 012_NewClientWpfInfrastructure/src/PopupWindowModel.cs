namespace NewClientWpf.Infrastructure
{
    public class PopupWindowModel
    {
    }
}
