using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.Util;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NewClientWpf.Modules.TrackSideBar.Tests
{
    public class AreaRequestJsonTests
    {
        private static JObject Sent(object request)
        {
            // The net service writes every websocket request with JsonHelper.SerializeObject.
            return JObject.Parse(JsonHelper.SerializeObject(request));
        }

        [Fact]
        public void AreaRequests_CarryTheirCommandAndTheServersFieldNames()
        {
            var add = Sent(new AddAreaLineRequest { AreaId = "1", AreaType = "4", AreaName = "route", AreaDataBlock = "{}", AreaClientDiy = "x" });
            Assert.Equal("createAreaLine", (string)add["cmd"]);
            Assert.Equal("1", (string)add["areaId"]);
            Assert.Equal("4", (string)add["areaType"]);
            Assert.Equal("route", (string)add["areaName"]);
            Assert.Equal("{}", (string)add["areaDataBlock"]);
            Assert.Equal("x", (string)add["clientDiy"]);

            var edit = Sent(new EditAreaLineRequest { IndexId = 7, AreaName = "r2", AreaDataBlock = "{}" });
            Assert.Equal("modifyAreaLine", (string)edit["cmd"]);
            Assert.Equal(JTokenType.Integer, edit["indexId"].Type);
            Assert.Equal(7, (int)edit["indexId"]);
            Assert.Equal("r2", (string)edit["areaName"]);

            var delete = Sent(new DeleteAreaRequest { IndexIds = "7" });
            Assert.Equal("delAreaLine", (string)delete["cmd"]);
            Assert.Equal("7", (string)delete["indexIds"]);

            var query = Sent(new QueryAreaLineRequest { AreaName = "ro" });
            Assert.Equal("searchAreaLine", (string)query["cmd"]);
            Assert.Equal("ro", (string)query["areaName"]);

            var bound = Sent(new QueryAreaLineFromDevRequest { IndexIds = "7,8" });
            Assert.Equal("searchAreaLineDev", (string)bound["cmd"]);
            Assert.Equal("7,8", (string)bound["indexIds"]);
        }
    }
}
