using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.IO;

namespace NetworkCommonLib
{
    /// <summary>
    /// Singleton TCP server. Each accepted socket gets its own background receive thread, and
    /// messages are routed by Token to the socket and callback registered for it.
    /// </summary>
    public class TcpServerHelper
    {
        private delegate void ListenClientDelegate(out TcpClient client);

        private delegate void ReceiveMessageDelegate(MapClient client, out string receiveMessage);

        private delegate void SendToClientDelegate(MapClient client, string message);

        public static readonly TcpServerHelper Instance = new TcpServerHelper();
        /// <summary>
        /// Token to socket. An entry is added only when a client sends EmbedMap.
        /// </summary>
        private static Dictionary<int, Socket> _clientConnectionItems = new Dictionary<int, Socket>();
        private readonly Dictionary<int, Action<NetMessage>> _callBacks = new Dictionary<int, Action<NetMessage>>();
        private readonly Socket _server;

        /// <summary>
        /// Socket handle to token, used to drop that token's socket when the socket fails.
        /// </summary>
        private static readonly Dictionary<int, int> _socketsHandles =
            new Dictionary<int, int>();

        /// <summary>
        /// Guards the three maps, which the receive threads and the callers' threads share.
        /// </summary>
        private static readonly object _mapsLock = new object();

        private TcpServerHelper()
        {
            _clientConnectionItems = new Dictionary<int, Socket>();
            _server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public void Listen(int port)
        {
            // Bound to loopback, so only processes on this machine can connect.
            var point = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);
            _server.Bind(point);
            _server.Listen(20);
            // Accept re-arms BeginAccept each time, so this single call keeps the server
            // accepting.
            _server.BeginAccept(Accept, _server);
        }

        private void Watchconnecting()
        {
            IAsyncResult result = _server.BeginAccept(Accept, _server);
            while (true)
                try
                {
                    if (result.IsCompleted) result = _server.BeginAccept(Accept, _server);
                }
                catch (Exception)
                {
                }
        }

        private void Accept(IAsyncResult iar)
        {
            var server = iar.AsyncState as Socket;
            if (server == null) return;
            try
            {
                var client = server.EndAccept(iar);
                // Re-armed before the thread starts, so the next client can connect while this one
                // is being set up. After Close, EndAccept throws and the exception is caught
                // below.
                _server.BeginAccept(Accept, _server);
                var thread = new Thread(OnReceiveClientData) {IsBackground = true};
                thread.Start(client);
            }
            catch (SocketException)
            {
                // Only this client's accept failed, e.g. it reset before the accept completed, so
                // the next one is waited for. After Close the exception is an
                // ObjectDisposedException, which ends accepting below.
                _server.BeginAccept(Accept, _server);
            }
            catch (Exception)
            {
            }
        }

        private void OnReceiveClientData(object socketclientpara)
        {
            var clientSocket = socketclientpara as Socket;
            if (clientSocket == null) return;
            // 20 MB buffer per connection. The map program writes its JSON messages one after
            // another with nothing between them, so a Receive can deliver part of a message or
            // several: the text is kept across reads and cut into whole JSON objects, which are
            // handled one by one. Text that does not parse is dropped.
            var receiveBytes = new byte[20 * 1024 * 1024];
            var decoder = Encoding.UTF8.GetDecoder();
            var receiveText = string.Empty;
            var receiveMessages = new Queue<string>();
            while (true)
                try
                {
                    if (receiveMessages.Count == 0)
                    {
                        var receiveNumber = clientSocket.Receive(receiveBytes);
                        // Zero bytes means the peer closed the connection; it is ended as a failed
                        // receive is, below.
                        if (receiveNumber == 0) throw new SocketException((int)SocketError.ConnectionReset);
                        // The decoder keeps a character whose bytes are split between two reads.
                        var receiveChars = new char[decoder.GetCharCount(receiveBytes, 0, receiveNumber)];
                        decoder.GetChars(receiveBytes, 0, receiveNumber, receiveChars, 0);
                        receiveText = TakeJsonObjects(receiveText + new string(receiveChars), receiveMessages);
                        continue;
                    }
                    var receiveMessage = receiveMessages.Dequeue();
                    var message= DeserializeJsonToObject<NetMessage>(receiveMessage);
                    if(message==null)
                        continue;
                    // The first EmbedMap binds the token and the handle. Later EmbedMaps with an
                    // already known token or handle keep the first binding.
                    if (message.MsgType == CommandType.EmbedMap)
                        lock (_mapsLock)
                        {
                            if(!_clientConnectionItems.ContainsKey(message.Token))
                                _clientConnectionItems.Add(message.Token,clientSocket);
                            if(!_socketsHandles.ContainsKey(clientSocket.Handle.ToInt32()))
                                _socketsHandles.Add(clientSocket.Handle.ToInt32(),message.Token);
                        }
                    // The callback runs on this connection's receive thread, outside the lock, and
                    // an exception it throws closes the socket.
                    Action<NetMessage> callBack;
                    lock (_mapsLock) _callBacks.TryGetValue(message.Token, out callBack);
                    callBack?.Invoke(message);
                }
                catch (Exception)
                {
                    if (clientSocket == null)
                        break;
                    clientSocket.Close();
                    var socketId = clientSocket.Handle.ToInt32();
                    // Removes the token's socket; its handler stays, so a map program that
                    // connects again under the token is answered.
                    CloseSocket(socketId);
                    break;
                }
        }

        /// <summary>
        /// Moves each whole JSON object of text into messages, in order, and returns the start of
        /// an object that has not come in whole yet. Text outside an object is dropped; braces
        /// inside a string do not count.
        /// </summary>
        private static string TakeJsonObjects(string text, Queue<string> messages)
        {
            var depth = 0;
            var start = 0;
            var inString = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (inString)
                {
                    if (c == '\\') i++;
                    else if (c == '"') inString = false;
                }
                else if (c == '"') inString = depth > 0;
                else if (c == '{')
                {
                    if (depth++ == 0) start = i;
                }
                else if (c == '}' && depth > 0)
                {
                    if (--depth == 0) messages.Enqueue(text.Substring(start, i + 1 - start));
                }
            }
            return depth > 0 ? text.Substring(start) : string.Empty;
        }

        private void NotifyClientEmbed(int token)
        {
            var message = new NetMessage
            {
                Token = token,
                MsgType = CommandType.EmbedMapAck,
                Result = SerializeObject(new ErrorMsg
                {
                    ErrorCode = 0
                })
            };
            SendMessage(message);
        }
       
        /// <summary>
        /// 删除指定Socket
        /// </summary>
        private void CloseSocket(int handle)
        {
            lock (_mapsLock)
                if (_socketsHandles.ContainsKey(handle))
                {
                    _clientConnectionItems.Remove(_socketsHandles[handle]);
                    _socketsHandles.Remove(handle);
                }
        }
        /// <summary>
        /// The key is matched against NetMessage.Token. Registering the same key again replaces the
        /// earlier handler.
        /// </summary>
        public void RegisterReceiveDataHander(int port, Action<NetMessage> callBack)
        {
            lock (_mapsLock)
                if (!_callBacks.ContainsKey(port))
                {
                    _callBacks.Add(port, callBack);
                }
                else
                {
                    _callBacks[port] = callBack;
                }
        }

        /// <summary>
        /// Does nothing when no socket is bound to the token, which is the case until that client
        /// has sent EmbedMap. Send errors are swallowed.
        /// </summary>
        public void SendMessage(NetMessage message)
        {
            if (message == null)
                return;
            Socket socket;
            lock (_mapsLock) _clientConnectionItems.TryGetValue(message.Token, out socket);
            if (socket != null)
            {
                var msg = SerializeObject(message);
                if (!string.IsNullOrEmpty(msg))
                    try
                    {
                        var bytes = Encoding.UTF8.GetBytes(msg);
                        socket.Send(bytes);
                    }
                    catch (Exception)
                    {
                    }
            }
        }

        /// <summary>
        /// Reaches the client only if its token is already bound to a socket.
        /// </summary>
        public void InitSession(int token, HostModel model)
        {
            var message = new NetMessage
            {
                Token = token,
                MsgType = CommandType.EmbedMap,
                Data = SerializeObject(model)
            };
            SendMessage(message);
        }

        /// <summary>
        /// Closes every client socket and then the listener, which ends the pending accept.
        /// </summary>
        public void Close()
        {
            lock (_mapsLock) _clientConnectionItems.Values.ToList().ForEach(s => { s.Close(); });
            _server?.Close();
        }

        public void RemoveSocket(int token)
        {
            // An unknown token yields the default pair, so CloseSocket is called with handle 0.
            KeyValuePair<int, int> item;
            lock (_mapsLock) item = _socketsHandles.FirstOrDefault(s=>s.Value==token);
            CloseSocket(item.Key);
        }
        private string SerializeObject(object o)
        {
            try
            {
                return JsonConvert.SerializeObject(o);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Rethrows after logging, so serialization errors reach the caller.
                throw;
            }
        }

        private T DeserializeJsonToObject<T>(string json) where T : class
        {
            // Null or empty text and JSON that fails to parse both return null.
            if (string.IsNullOrEmpty(json)) return null;
            var serializer = new JsonSerializer();
            var sr = new StringReader(json);
            try
            {
                return serializer.Deserialize(new JsonTextReader(sr), typeof(T)) as T;
            }
            catch (Exception)
            {
            }

            return null;
        }

        private List<T> DeserializeJsonToList<T>(string json) where T : class
        {
            var serializer = new JsonSerializer();
            var sr = new StringReader(json);
            return serializer.Deserialize(new JsonTextReader(sr), typeof(List<T>)) as List<T>;
        }

        private object DeserializeJsonToObject(string json, Type type)
        {
            var serializer = new JsonSerializer();
            var sr = new StringReader(json);
            return serializer.Deserialize(new JsonTextReader(sr), type);
        }
    }
}
