using Prism.Events;
using NewClientWpf.Model;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 显示订阅对讲管理窗口
    /// </summary>
    public class ShowTalkBackManageWindowEvent : PubSubEvent<TalkBackNotifyModel>
    {
    }
}
