/*
 * Websocket client contract. A caller initializes it with the server address, an SSL flag and
 * callbacks for the init result, reconnect and init failure. It then sends requests derived from
 * RequestBaseModel with success and failure callbacks, pushes raw bytes synchronously, and
 * subscribes or unsubscribes device GPS.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Infrastructure.Interfaces
{
    public interface IJt808NetService
    {
        int WebSocketInitialize(string serverIp, int port, bool useSsl, Action<bool> initCallback, Action reconnectCallback = null, Action initFailedCallback = null);

        int WebSocketClose();

        int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeOut = 30000) where TRequest : RequestBaseModel;

        void SubscribeVehicleGps(List<string> devIds);  // 订阅设备gps

        int SendBytesSynchronism(byte[] rawData);

        void UnsubscribeVehicleGps(List<string> devIds);  // 不再订阅设备gps
    }
}
