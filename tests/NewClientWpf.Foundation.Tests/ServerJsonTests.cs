using NewClientWpf.Infrastructure;
using NewClientWpf.Model.JsonModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The request and reply envelopes of the server websocket, as the net services serialize and
/// read them.
/// </summary>
public class ServerJsonTests
{
    [Fact]
    public void RequestCarriesTheCommonFieldsBesideItsOwn()
    {
        var request = new GetAnnouncementRequest { Cmd = "getAnnouncement", Session = "s1", Crc32 = 7, PageIndex = 2, PageCount = 20 };

        var json = JObject.Parse(JsonConvert.SerializeObject(request));

        Assert.Equal("getAnnouncement", (string)json["cmd"]);
        Assert.Equal("s1", (string)json["session"]);
        Assert.Equal(7u, (uint)json["crc32"]);
        Assert.Equal(2, (int)json["page"]);
        Assert.Equal(20, (int)json["count"]);
    }

    [Fact]
    public void ReplyIsMatchedByItsCrcAndJudgedByItsStatus()
    {
        const string reply = "{\"orginalCmd\":\"getAlarmResultList\",\"status\":0,\"message\":\"ok\",\"crc32\":4294967295,\"total\":12,\"curPage\":1,\"data\":[]}";

        var model = JsonConvert.DeserializeObject<GetAlarmResultListResultModel>(reply);

        Assert.Equal(0, model.ErrorCode);
        Assert.Equal(uint.MaxValue, model.Crc32);
        Assert.Equal(12, model.TotalCount);

        var failed = JsonConvert.DeserializeObject<ResponseBaseModel>("{\"status\":1,\"message\":\"offline\"}");
        Assert.Equal(1, failed.ErrorCode);
        Assert.Equal("offline", failed.ErrorMsg);
    }

    [Fact]
    public void ReplyThatReadsStatusItselfStillParses()
    {
        // The question reply reads "status" as text; it hides the common result code.
        var model = JsonConvert.DeserializeObject<QuestionResultModel>("{\"status\":\"1\",\"devIDNO\":\"100\"}");

        Assert.Equal("1", model.status);
        Assert.Equal("100", model.devIDNO);
    }
}
