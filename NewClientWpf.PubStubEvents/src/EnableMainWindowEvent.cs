using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 打开或关闭主窗口菜单
    /// </summary>
    public class EnableMainWindowEvent : PubSubEvent<bool>
    {
    }
}
