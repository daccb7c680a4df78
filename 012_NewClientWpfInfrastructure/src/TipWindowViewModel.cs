namespace NewClientWpf.Infrastructure
{
    public class TipWindowViewModel
    {
    }
}
