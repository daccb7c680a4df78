/*
 * Declares a WebSocket client contract: open with endpoint, SSL flag and callbacks, close, and
 * send typed requests whose string reply arrives by callback, with timeout defaulting to 30000.
 */
using System;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Infrastructure.Interfaces
{
    public interface ITackBackNetService
    {
        int WebSocketInitialize(string serverIp, int port, bool useSsl, Action initCallback, Action reconnectCallback = null, Action initFailedCallback = null);
        int WebSocketClose();
        int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeout = 30000) where TRequest : TalkBackRequestBaseModel;
    }
}
