using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using MIVOMEX.DevUpgrade.Model;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// The JSON of the task list query and of the device version query, read the way
/// UpgradeTaskListViewModel and QueryAiModuleVersionInfoViewModel read it.
/// </summary>
public class UpgradeJsonTests
{
    private static TaskListObjDataModel ReadTasks(string json)
    {
        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
        {
            return (TaskListObjDataModel)new DataContractJsonSerializer(typeof(TaskListObjDataModel)).ReadObject(ms);
        }
    }

    [Fact]
    public void TaskListRequestAndReplyUseTheServerKeys()
    {
        Assert.Equal("{\"fileID\":12}", JsonConvert.SerializeObject(new TaskListJsonRequest { FileId = 12 }));

        var reply = ReadTasks("{\"result\":0,\"data\":{\"taskList\":[{\"taskID\":5,\"devIDNO\":\"10001\",\"fileID\":12,\"fileType\":200," +
                              "\"taskCreateTime\":\"2023-01-02 03:04:05\",\"taskStatus\":2,\"retryCount\":1,\"nofityCount\":4,\"upGradeLevel\":3}]}}");

        var task = Assert.Single(reply.Data.Tasks);
        Assert.Equal(5, task.TaskId);
        Assert.Equal("10001", task.DevId);
        Assert.Equal(200, task.FileType);
        Assert.Equal(2, task.TaskStatus);
        // The server spells it "nofityCount".
        Assert.Equal(4, task.NotifyCount);
        Assert.Equal(3, task.UpGradeLevel);
        Assert.Equal("2023-01-02 03:04:05", task.TaskCreateTime);
    }

    [Fact]
    public void DeviceVersionsUseTheServerKeys()
    {
        var devs = JsonConvert.DeserializeObject<List<DevAiVersionInfoJsonModel>>(
            "[{\"Ai_Module_MatchState\":2,\"Ai_Module_Ver\":\"T12345_01 \",\"DevIDNO\":\"10001\",\"PlateNO\":\"AB-123\"," +
            "\"DevSoftwareVersion\":\"V1\",\"HardwareVersion\":\"H2\"}]");
        var dev = Assert.Single(devs);
        Assert.Equal(2, dev.MatchState);
        Assert.Equal("T12345_01 ", dev.AiModuleVersion);
        Assert.Equal("10001", dev.DevId);
        Assert.Equal("AB-123", dev.PlateNo);
        Assert.Equal("V1", dev.DevSoftwareVersion);
        Assert.Equal("H2", dev.HardwareVersion);
    }
}
