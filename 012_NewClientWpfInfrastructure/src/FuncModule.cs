namespace NewClientWpf.Infrastructure
{
    public class FuncModule
    {
    }
}
