using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    public class Jt808Tests
    {
        static Jt808Tests()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// A parameter page reads the settings reply into its model and writes the model back
        /// into the set request (LoadParams and SaveToDevice of the DSM, driver identity and
        /// driving status pages): every value of the reply comes back unchanged.
        /// </summary>
        [Fact]
        public void SettingsReplyValuesReachTheSetRequestThroughThePageModel()
        {
            var pages = new[]
            {
                Tuple.Create(typeof(DsmJtParamResultModel), "DsmParams", typeof(JtDsmModel)),
                Tuple.Create(typeof(DriverIdentityJtParamResultModel), "DriverIdentityParams", typeof(JtDriverIdentityModel)),
                Tuple.Create(typeof(DrivingStatusJtParamResultModel), "DrivingStatusParams", typeof(JtDrivingStatusModel)),
            };
            foreach (var page in pages)
            {
                var paramsType = page.Item1.GetProperty(page.Item2).PropertyType;
                var sent = Activator.CreateInstance(paramsType);
                var properties = paramsType.GetProperties();
                for (var i = 0; i < properties.Length; i++)
                {
                    properties[i].SetValue(sent, i + 1);
                }
                var reply = "{\"status\":0,\"devIDNO\":\"013800\",\"" + page.Item2 + "\":" + JsonConvert.SerializeObject(sent) + "}";

                var result = (QueryJtParamResultModel)JsonConvert.DeserializeObject(reply, page.Item1);
                var model = Activator.CreateInstance(page.Item3);
                model.DiffMemberClone(page.Item1.GetProperty(page.Item2).GetValue(result));
                var request = Activator.CreateInstance(paramsType);
                request.DiffMemberClone(model);

                Assert.Equal(JsonConvert.SerializeObject(sent), JsonConvert.SerializeObject(request));
            }
        }

        /// <summary>
        /// An imported VDR file is read block by block: blocks of other kinds are skipped by their
        /// size and each overtime driving block (0x23) becomes one row with the driver, the BCD
        /// times and the big-endian positions in degrees.
        /// </summary>
        [Fact]
        public void ImportedVdrFileGivesOneRowPerOvertimeDrivingBlock()
        {
            var file = new MemoryStream();
            WriteBlock(file, 0x21, 0x01, new byte[26]);
            var record = new List<byte>();
            record.AddRange(Encoding.ASCII.GetBytes("440301199001011234").Take(18));
            record.AddRange(new byte[] { 0x21, 0x03, 0x04, 0x05, 0x06, 0x07 });
            record.AddRange(BigEndian(68400000));
            record.AddRange(BigEndian(13800000));
            record.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)123)));
            record.AddRange(new byte[] { 0x21, 0x03, 0x04, 0x09, 0x10, 0x11 });
            record.AddRange(BigEndian(68460000));
            record.AddRange(BigEndian(13860000));
            record.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)-5)));
            record.AddRange(new byte[8]);
            WriteBlock(file, 0x23, 0x01, record.ToArray());
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, file.ToArray());

            var vm = new ExerciseDataViewModel23();
            var done = new ManualResetEventSlim();
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vm.IsLoadingFile) && !vm.IsLoadingFile)
                {
                    done.Set();
                }
            };
            vm.ImportVdrFile(path);

            Assert.True(done.Wait(10000));
            var row = Assert.Single(vm.QueryResultDataSource23);
            Assert.Equal("440301199001011234", row.DriverLicenseNum);
            Assert.Equal("2021-03-04 05:06:07", row.StartTime);
            Assert.Equal("2021-03-04 09:10:11", row.EndTime);
            Assert.Equal("114.000000", row.StartLng);
            Assert.Equal("23.000000", row.StartLat);
            Assert.Equal("123m", row.StartAltitude);
            Assert.Equal("114.100000", row.EndLng);
            Assert.Equal("-5m", row.EndAltitude);
            File.Delete(path);
        }

        /// <summary>
        /// A VDR file that ends inside a block header cannot be read; the import still ends and
        /// leaves the loading state.
        /// </summary>
        [Fact]
        public void ImportOfATruncatedVdrFileEndsLoading()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 0x55, 0x7A, 0x24 });

            var vm = new ExerciseDataViewModel24();
            var done = new ManualResetEventSlim();
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vm.IsLoadingFile) && !vm.IsLoadingFile)
                {
                    done.Set();
                }
            };
            vm.ImportVdrFile(path);

            Assert.True(done.Wait(10000));
            File.Delete(path);
        }

        /// <summary>
        /// A block: the 6-byte header (two sync bytes, main and sub format, big-endian size in
        /// 16-byte units counting the header) and the payload padded to that size.
        /// </summary>
        private static void WriteBlock(Stream file, byte mainFormat, byte subFormat, byte[] payload)
        {
            var units = (payload.Length + 6 + 15) / 16;
            file.Write(new byte[] { 0x55, 0x7A, mainFormat, subFormat, (byte)(units >> 8), (byte)units }, 0, 6);
            var body = new byte[units * 16 - 6];
            Array.Copy(payload, body, payload.Length);
            file.Write(body, 0, body.Length);
        }

        private static byte[] BigEndian(int value)
        {
            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IEventAggregator _eventAggregator = new EventAggregator();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return serviceType == typeof(IEventAggregator) ? _eventAggregator : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
