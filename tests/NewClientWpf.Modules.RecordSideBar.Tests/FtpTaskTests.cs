using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using Prism.Events;
using Xunit;
using static NewClientWpf.Apis.MediaNetLIB;

namespace NewClientWpf.Modules.RecordSideBar.Tests
{
    /// <summary>
    /// The FTP task dialog's view model against a media service that records each request and
    /// lets the test answer through the request's callback, as the media library does.
    /// </summary>
    public class FtpTaskTests
    {
        private readonly MediaService _media = new MediaService();
        private readonly SetFtpTaskConfigViewModel _vm;

        public FtpTaskTests()
        {
            var locator = new Locator((IMediaNetService)_media.GetTransparentProxy());
            ServiceLocator.SetLocatorProvider(() => locator);
            _vm = new SetFtpTaskConfigViewModel(new EventAggregator()) { DevIDNO = "10001" };
        }

        private static JT_FTP_DOWNLOAD_JOB_ITEM Item(uint id, sbyte channel, byte state)
        {
            return new JT_FTP_DOWNLOAD_JOB_ITEM
            {
                uID = id,
                szDevIDNO = "10001",
                szPlate = "A123",
                ucChannel = channel,
                stStartTime = SYSTEMTIME.GetSYSTEMTIME(new DateTime(2024, 5, 6, 8, 0, 0)),
                stEndTime = SYSTEMTIME.GetSYSTEMTIME(new DateTime(2024, 5, 6, 9, 0, 0)),
                ucStreamType = 2,
                ucNetworkSelected = 5,
                ucJobState = state
            };
        }

        /// <summary>Answers the last query with a reply holding these jobs.</summary>
        private void ReplyToQuery(int total, byte error, params JT_FTP_DOWNLOAD_JOB_ITEM[] items)
        {
            int first = Marshal.OffsetOf(typeof(JT_FTP_DOWNLOAD_JOB_QUERY_RESP), "Items").ToInt32();
            int size = Marshal.SizeOf(typeof(JT_FTP_DOWNLOAD_JOB_ITEM));
            IntPtr buffer = Marshal.AllocHGlobal(first + Math.Max(items.Length, 1) * size);
            try
            {
                var reply = new JT_FTP_DOWNLOAD_JOB_QUERY_RESP
                {
                    ucVersion = 1,
                    ucError = error,
                    uTotal = total,
                    JT_FTP_STORAGE_SERVER_INFO = new byte[243],
                    ucJobRecordCount = (byte)items.Length,
                    Items = items.FirstOrDefault()
                };
                Marshal.StructureToPtr(reply, buffer, false);
                for (int i = 1; i < items.Length; i++)
                {
                    Marshal.StructureToPtr(items[i], IntPtr.Add(buffer, first + i * size), false);
                }
                _media.Last("SFMCGetFtpTask1078").Reply(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void SearchAsksForTheDevicesJobsAndListsTheReply()
        {
            _vm.SearchCommand.Execute();

            var request = (JT_FTP_DOWNLOAD_JOB_QUERY_REQ)_media.Last("SFMCGetFtpTask1078").Args[0];
            Assert.Equal("10001", request.Devices.szDevIDNO);
            Assert.Equal(1, request.nDeviceCount);
            Assert.Equal(0, request.uPageIndex);
            Assert.Equal(20, request.ucPageSize);
            Assert.Equal(-1, request.uChannels);
            Assert.Equal(DateTime.Today, request.stStartTime.ToDt());
            Assert.Equal(DateTime.Today.AddDays(1).AddSeconds(-1), request.stEndTime.ToDt());
            Assert.Equal((uint)Marshal.SizeOf(request), (uint)_media.Last("SFMCGetFtpTask1078").Args[1]);

            ReplyToQuery(45, 0, Item(7, 1, 2), Item(8, -1, 8));

            Assert.Equal(45, _vm.TotalCount);
            Assert.Equal(new uint[] { 7, 8 }, _vm.Tasks.Select(t => t.ID));
            Assert.Equal(1, _vm.Tasks[0].Channel);
            Assert.Equal(-1, _vm.Tasks[1].Channel);
            Assert.Equal(FtpDownState.Downing, _vm.Tasks[0].State);
            Assert.Equal(FtpDownState.Finish_Success, _vm.Tasks[1].State);
            Assert.Equal(StreamType.SubStream, _vm.Tasks[0].Stream);
            Assert.Equal(new DateTime(2024, 5, 6, 9, 0, 0), _vm.Tasks[0].EndTime);

            // Another page of the pager asks for that page, counted from 0.
            _vm.PageIndex = 3;
            Assert.Equal(2, ((JT_FTP_DOWNLOAD_JOB_QUERY_REQ)_media.Last("SFMCGetFtpTask1078").Args[0]).uPageIndex);

            // A reply with an error empties the list.
            ReplyToQuery(45, 1, Item(9, 0, 0));
            Assert.Empty(_vm.Tasks);
            Assert.Equal(0, _vm.TotalCount);
        }

        [Fact]
        public void AControlNamesTheJobShowsWhereItLeadsAndItsReplyReloadsThePage()
        {
            _vm.SearchCommand.Execute();
            ReplyToQuery(2, 0, Item(7, 0, 2), Item(8, 0, 4));
            var queries = _media.Count("SFMCGetFtpTask1078");

            _vm.PauseCommand.Execute(_vm.Tasks[0]);
            var control = (JT_FTP_DOWNLOAD_JOB_CONTROL_REQ)_media.Last("SFMCUpdataFtpTask1078").Args[0];
            Assert.Equal((byte)ftpControlCode.Plause, control.ucControlCode);
            Assert.Equal(new[] { 7 }, control.uIDs);
            Assert.Equal(1, control.nIDCount);
            Assert.Equal(FtpDownState.Pauseing, _vm.Tasks[0].State);

            _vm.ContinueCommand.Execute(_vm.Tasks[1]);
            Assert.Equal((byte)ftpControlCode.Contiune, ((JT_FTP_DOWNLOAD_JOB_CONTROL_REQ)_media.Last("SFMCUpdataFtpTask1078").Args[0]).ucControlCode);
            Assert.Equal(FtpDownState.Continueing, _vm.Tasks[1].State);

            _media.Last("SFMCUpdataFtpTask1078").Reply(IntPtr.Zero);
            Assert.Equal(queries + 1, _media.Count("SFMCGetFtpTask1078"));

            _vm.DeleteCommand.Execute(_vm.Tasks[1]);
            var delete = (JT_FTP_DOWNLOAD_JOB_DEL_REQ)_media.Last("SFMCDelFtpTask1078").Args[0];
            Assert.Equal(new[] { 8 }, delete.uIDs);
        }

        private class Call
        {
            public object[] Args;

            public void Reply(IntPtr data)
            {
                ((NetApi.FUNDownDataCB)Args[3])(0, data, IntPtr.Zero);
            }
        }

        /// <summary>The media service: every call is kept and returns success.</summary>
        private class MediaService : RealProxy
        {
            private readonly List<KeyValuePair<string, Call>> _calls = new List<KeyValuePair<string, Call>>();

            public MediaService() : base(typeof(IMediaNetService))
            {
            }

            public Call Last(string method) => _calls.Last(c => c.Key == method).Value;

            public int Count(string method) => _calls.Count(c => c.Key == method);

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                _calls.Add(new KeyValuePair<string, Call>(call.MethodName, new Call { Args = call.Args }));
                return new ReturnMessage(0, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IMediaNetService _media;

            public Locator(IMediaNetService media)
            {
                _media = media;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return serviceType == typeof(IMediaNetService) ? _media : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
