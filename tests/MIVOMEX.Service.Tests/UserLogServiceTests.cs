using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using MIVOMEX.Service.Impl;
using MIVOMEX.Service.Model;
using Xunit;

namespace MIVOMEX.Service.Tests
{
    public class UserLogServiceTests
    {
        // Getters of the native stand-in (stubs/libnetclient), the library the bindings load.
        [DllImport("libnetclient.dll")]
        private static extern int STUB_JsonCallCount();

        [DllImport("libnetclient.dll")]
        private static extern void STUB_JsonReset();

        [DllImport("libnetclient.dll")]
        private static extern int STUB_JsonStarted();

        [DllImport("libnetclient.dll")]
        private static extern int STUB_JsonRequest(byte[] buf, int bufSize);

        private static List<UserLogJsonModel> Logs()
        {
            return new List<UserLogJsonModel>
            {
                new UserLogJsonModel { MainType = 3, SubType = 7, DevId = "10001", Param1 = "192.168.0.8", SourceType = 1, Remark = "操作日志" }
            };
        }

        [Fact]
        public void WriteLogs_sends_nothing_while_logging_is_off()
        {
            STUB_JsonReset();

            new UserLogService { SupportUsrLog = false }.WriteLogs(Logs());

            Assert.Equal(0, STUB_JsonCallCount());
        }

        [Fact]
        public void WriteLogs_hands_the_transfer_the_json_of_the_logs_and_its_utf8_byte_length()
        {
            STUB_JsonReset();

            new UserLogService { SupportUsrLog = true }.WriteLogs(Logs());

            const string json = "[{\"MainType\":3,\"SubType\":7,\"DevIDNO\":\"10001\",\"Param1\":\"192.168.0.8\"," +
                                "\"Param2\":null,\"Param3\":null,\"Param4\":null,\"SourceType\":1,\"Remark\":\"操作日志\"}]";
            var buf = new byte[4096];
            int length = STUB_JsonRequest(buf, buf.Length);
            Assert.Equal(json, Encoding.UTF8.GetString(buf, 0, Array.IndexOf(buf, (byte)0)));
            Assert.Equal(Encoding.UTF8.GetByteCount(json), length);
            Assert.Equal(1, STUB_JsonStarted());
        }
    }
}
