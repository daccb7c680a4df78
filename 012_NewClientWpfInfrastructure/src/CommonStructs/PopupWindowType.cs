namespace NewClientWpf.Infrastructure.CommonStructs
{
    public class PopupWindowType
    {
    }
}
