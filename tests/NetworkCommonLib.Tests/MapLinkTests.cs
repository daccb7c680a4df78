using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetworkCommonLib;
using Newtonsoft.Json;
using Xunit;

namespace NetworkCommonLib.Tests
{
    /// <summary>
    /// The map process's side of the link: a TcpClient on loopback that sends and reads
    /// NetMessage JSON, against the one TcpServerHelper of this process.
    /// </summary>
    public class MapLinkTests
    {
        private static readonly int Port = StartServer();
        private static int _nextToken = 5000;

        private static int StartServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TcpServerHelper.Instance.Listen(port);
            return port;
        }

        private static BlockingCollection<NetMessage> Register(int token)
        {
            var received = new BlockingCollection<NetMessage>();
            TcpServerHelper.Instance.RegisterReceiveDataHander(token, received.Add);
            return received;
        }

        private static TcpClient Connect()
        {
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, Port);
            client.ReceiveTimeout = 5000;
            return client;
        }

        private static void Send(TcpClient client, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        private static void Send(TcpClient client, NetMessage message)
        {
            Send(client, JsonConvert.SerializeObject(message));
        }

        private static NetMessage Next(BlockingCollection<NetMessage> received)
        {
            Assert.True(received.TryTake(out var message, 5000), "the handler got no message");
            return message;
        }

        private static NetMessage Read(TcpClient client)
        {
            var buffer = new byte[64 * 1024];
            var count = client.GetStream().Read(buffer, 0, buffer.Length);
            return JsonConvert.DeserializeObject<NetMessage>(Encoding.UTF8.GetString(buffer, 0, count));
        }

        /// <summary>
        /// Connects a map client that announces token with EmbedMap and waits until the server
        /// has bound it.
        /// </summary>
        private static TcpClient Embed(int token, BlockingCollection<NetMessage> received)
        {
            var client = Connect();
            Send(client, new NetMessage { Token = token, MsgType = CommandType.EmbedMap });
            Assert.Equal(CommandType.EmbedMap, Next(received).MsgType);
            return client;
        }

        [Fact]
        public void EmbeddedClientExchangesMessagesWithItsHandler()
        {
            var token = Interlocked.Increment(ref _nextToken);
            var received = Register(token);
            using (var client = Embed(token, received))
            {
                Send(client, new NetMessage { Token = token, MsgType = CommandType.SaveUserMapSetting, Data = "{\"zoom\":12}" });
                var fromMap = Next(received);
                Assert.Equal(CommandType.SaveUserMapSetting, fromMap.MsgType);
                Assert.Equal("{\"zoom\":12}", fromMap.Data);

                TcpServerHelper.Instance.SendMessage(new NetMessage { Token = token, MsgType = CommandType.ResizeMap, Data = "{\"Width\":640}" });
                var toMap = Read(client);
                Assert.Equal(token, toMap.Token);
                Assert.Equal(CommandType.ResizeMap, toMap.MsgType);
                Assert.Equal("{\"Width\":640}", toMap.Data);
            }
        }

        [Fact]
        public void TextThatIsNoMessageIsDroppedAndTheLinkGoesOn()
        {
            var token = Interlocked.Increment(ref _nextToken);
            var received = Register(token);
            using (var client = Embed(token, received))
            {
                Send(client, "this is not json");
                Assert.False(received.TryTake(out _, 300));
                Send(client, new NetMessage { Token = token, MsgType = CommandType.ShowToolBar });
                Assert.Equal(CommandType.ShowToolBar, Next(received).MsgType);
            }
        }

        /// <summary>
        /// The map program writes its messages back to back, so one read can hold a whole message
        /// and the start of the next, whose rest, cut inside a character, comes in a later read.
        /// </summary>
        [Fact]
        public void MessagesJoinedOrSplitByTheStreamAreEachHandled()
        {
            var token = Interlocked.Increment(ref _nextToken);
            var received = Register(token);
            using (var client = Embed(token, received))
            {
                var first = JsonConvert.SerializeObject(new NetMessage { Token = token, MsgType = CommandType.ShowToolBar });
                var second = JsonConvert.SerializeObject(new NetMessage { Token = token, MsgType = CommandType.SaveUserMapSetting, Data = "{\"city\":\"\u5e7f\u5dde\"}" });
                var bytes = Encoding.UTF8.GetBytes(first + second);
                var cut = Encoding.UTF8.GetByteCount(first + second.Substring(0, second.IndexOf('\u5e7f'))) + 1;
                client.GetStream().Write(bytes, 0, cut);
                Thread.Sleep(200);
                client.GetStream().Write(bytes, cut, bytes.Length - cut);

                Assert.Equal(CommandType.ShowToolBar, Next(received).MsgType);
                var setting = Next(received);
                Assert.Equal(CommandType.SaveUserMapSetting, setting.MsgType);
                Assert.Equal("{\"city\":\"\u5e7f\u5dde\"}", setting.Data);
            }
        }

        /// <summary>
        /// Handlers registered from several threads at once are all kept, and each gets the
        /// messages for its token.
        /// </summary>
        [Fact]
        public void HandlersRegisteredAtOnceAreAllKept()
        {
            const int count = 2000;
            var first = Interlocked.Add(ref _nextToken, count) - count + 1;
            var received = new BlockingCollection<NetMessage>();
            var errors = new ConcurrentQueue<Exception>();
            var start = new Barrier(8);
            var threads = Enumerable.Range(0, 8).Select(t => new Thread(() =>
            {
                start.SignalAndWait();
                try
                {
                    for (var i = t; i < count; i += 8)
                        TcpServerHelper.Instance.RegisterReceiveDataHander(first + i, received.Add);
                }
                catch (Exception e)
                {
                    errors.Enqueue(e);
                }
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            Assert.Empty(errors);
            using (var client = Connect())
                for (var i = 0; i < count; i++)
                {
                    Send(client, new NetMessage { Token = first + i, MsgType = CommandType.ShowToolBar });
                    Assert.Equal(first + i, Next(received).Token);
                }
        }

        /// <summary>
        /// A closed connection frees its token, so the map process can reconnect under the same
        /// token and gets the messages sent to it.
        /// </summary>
        [Fact]
        public void DroppedConnectionRemovesItsToken()
        {
            var token = Interlocked.Increment(ref _nextToken);
            var first = Embed(token, Register(token));
            first.Close();
            Thread.Sleep(500);

            var received = Register(token);
            using (var second = Embed(token, received))
            {
                TcpServerHelper.Instance.SendMessage(new NetMessage { Token = token, MsgType = CommandType.SwitchMapType });
                Assert.Equal(CommandType.SwitchMapType, Read(second).MsgType);
            }
        }
    }
}
