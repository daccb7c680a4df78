using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 用户是否正在进行Map操作(移动地图等)
    /// int 0--代表done 1--进行moving 2-代表scroll滚动.  第二位 0--什么都没操作 1-有操作, 第三位预留 0--什么都没操作 1-有操作
    /// </summary>
    public class BusyDoingMapActionEvent : PubSubEvent<Tuple<int,int,int>>
    {
    }
}
