namespace NewClientWpf.Infrastructure
{
    public class FuncModuleManager
    {
    }
}
