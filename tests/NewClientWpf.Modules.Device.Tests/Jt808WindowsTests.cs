using System;
using System.Collections.Generic;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The superior platform's pushes (JT/T 808-2019 alarm supervision and patrol): the answer
    /// goes out tagged with the push's CRC32, and only that push's window is told to close.
    /// </summary>
    public class Jt808WindowsTests
    {
        private readonly IEventAggregator _eventAggregator = new EventAggregator();
        private readonly RecordingSocket _socket = new RecordingSocket();

        public Jt808WindowsTests()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var locator = new Locator(_eventAggregator, _socket);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        [Fact]
        public void PlatformPushAnswersCarryThePushCrcAndCloseOnlyItsWindow()
        {
            uint supervisionClosed = 0, patrolClosed = 0;
            _eventAggregator.GetEvent<CloseAlarmSupervisorWindowEvent>().Subscribe(c => supervisionClosed = c, ThreadOption.PublisherThread, true);
            _eventAggregator.GetEvent<CloseSuperiorPatrolWindowEvent>().Subscribe(c => patrolClosed = c, ThreadOption.PublisherThread, true);

            var supervision = new AlarmSupervisorViewModel { ParamData = new Jt2019AlarmSupervisorPushModel { Crc32 = 3001 } };
            supervision.AnswerResult = 2;
            supervision.ConfirmCommand.Execute(null);
            var patrol = new SuperiorPatrolViewModel { ParamData = new SuperiorPatrolPushModel { Crc32 = 4002 } };
            patrol.AnswerContent = "all normal";
            patrol.AnswerPerson = "duty officer";
            patrol.AnswerTel = "075500000";
            patrol.ConfirmCommand.Execute(null);

            Assert.Equal(2, _socket.Sent.Count);
            var answer = JObject.Parse(_socket.Sent[0]);
            Assert.Equal("jT2019AlarmSupervisorResponse", (string)answer["cmd"]);
            Assert.Equal(3001u, (uint)answer["crc32"]);
            Assert.Equal(2, (int)answer["answerResult"]);
            var reply = JObject.Parse(_socket.Sent[1]);
            Assert.Equal("jT2019SuperiorPatrolResponse", (string)reply["cmd"]);
            Assert.Equal(4002u, (uint)reply["crc32"]);
            Assert.Equal("all normal", (string)reply["answerContent"]);
            Assert.Equal("duty officer", (string)reply["answerPerson"]);
            Assert.Equal("075500000", (string)reply["answerTel"]);
            Assert.Equal(3001u, supervisionClosed);
            Assert.Equal(4002u, patrolClosed);

            // Cancel closes the push's window without answering.
            new AlarmSupervisorViewModel { ParamData = new Jt2019AlarmSupervisorPushModel { Crc32 = 5003 } }.CancelCommand.Execute(null);
            Assert.Equal(5003u, supervisionClosed);
            Assert.Equal(2, _socket.Sent.Count);
        }

        /// <summary>
        /// Records the requests sent; no reply comes back.
        /// </summary>
        private class RecordingSocket : IJt808NetService
        {
            public readonly List<string> Sent = new List<string>();

            public int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeOut = 30000) where TRequest : RequestBaseModel
            {
                Sent.Add(JsonConvert.SerializeObject(requestParam));
                return 0;
            }

            public int WebSocketInitialize(string serverIp, int port, bool useSsl, Action<bool> initCallback, Action reconnectCallback = null, Action initFailedCallback = null) => 0;
            public int WebSocketClose() => 0;
            public void SubscribeVehicleGps(List<string> devIds) { }
            public int SendBytesSynchronism(byte[] rawData) => 0;
            public void UnsubscribeVehicleGps(List<string> devIds) { }
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IEventAggregator _eventAggregator;
            private readonly IJt808NetService _socket;

            public Locator(IEventAggregator eventAggregator, IJt808NetService socket)
            {
                _eventAggregator = eventAggregator;
                _socket = socket;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return _eventAggregator;
                if (serviceType == typeof(IJt808NetService)) return _socket;
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
