using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Xunit;

/// <summary>
/// The settings file app.ini and the local permission switches of ivmsCfg.xml beside the
/// assembly (the test copy here), the server privilege codes, and the keyword and face libraries
/// the platform sends over the web socket.
/// </summary>
public class PrivilegeAndKeywordTests
{
    private readonly ScriptedSocket _socket;

    /// <summary>
    /// The locator is set before a test method is compiled, since the runtime may initialise the
    /// managers it names at that point.
    /// </summary>
    public PrivilegeAndKeywordTests()
    {
        _socket = TestServices.Socket;
    }

    [Fact]
    public void AppSettingsAreReadFromAppIniWithTheirDefaults()
    {
        var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
        File.Delete(path);
        var settings = new AppSettingService();
        try
        {
            Assert.Equal("zh", settings.GetAppSetting("CONFIG", "LANG", "zh"));

            Assert.True(settings.SetAppSetting("CONFIG", "LANG", "en"));
            Assert.True(settings.SetAppSetting("UI", "THEME", ""));
            Assert.Equal("en", settings.GetAppSetting("CONFIG", "LANG", "zh"));
            Assert.Equal("en", new AppSettingService().GetAppSetting("config", "lang", "zh"));
            // A key written empty reads as its default.
            Assert.Equal("1", settings.GetAppSetting("UI", "THEME", "1"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void XmlPermissionNeedsEveryLevelOfThePathEnabled()
    {
        var privileges = UserPrivilegeManager.Instance;

        Assert.True(privileges.HasXmlPermission("config"));
        Assert.True(privileges.HasXmlPermission("config.sysConfig"));
        Assert.True(privileges.HasXmlPermission("config.jk6aYunNan"));
        // parkingTime is enabled but its parent sysParam is not.
        Assert.False(privileges.HasXmlPermission("config.sysConfig.sysParam.parkingTime"));
        Assert.False(privileges.HasXmlPermission("video.showVideoTag"));
        Assert.False(privileges.HasXmlPermission("config.unknown"));
        Assert.False(privileges.HasXmlPermission("unknown"));
        Assert.False(privileges.HasXmlPermission(""));
    }

    [Fact]
    public void ServerPrivilegesDecideUnlessTheUserIsAdministrator()
    {
        var privileges = UserPrivilegeManager.Instance;
        privileges.RefreshUserPrivileges(",614,615,");
        privileges.UsrLevel = 1;
        try
        {
            Assert.True(privileges.HasPermission("614"));
            Assert.False(privileges.HasPermission("616"));
            Assert.True(privileges.HasPermission(""));
            Assert.False(privileges.SupportAlarmDetail);
            Assert.False(privileges.HasPermission("614", "video"));
            Assert.True(privileges.HasPermission("614", "config.sysConfig"));

            privileges.UsrLevel = 0;
            Assert.True(privileges.HasPermission("616"));

            privileges.RefreshUserPrivileges("100001");
            Assert.True(privileges.SupportAlarmDetail);
        }
        finally
        {
            privileges.UsrLevel = 1;
            privileges.RefreshUserPrivileges("");
        }
    }

    [Fact]
    public void KeywordLibraryIsFilledFromThePlatformReply()
    {
        var socket = _socket;
        socket.Reply = r => "{\"status\":0,\"data\":{\"keywords\":[" +
                            "{\"id\":1,\"alarmType\":5,\"alarmLevel\":2,\"keyword\":\"smoke\",\"ttsText\":\"no smoking\",\"alarmName\":\"Smoking\"}," +
                            "{\"id\":2,\"alarmType\":5,\"alarmLevel\":1,\"keyword\":\"cigarette\",\"alarmName\":\"Smoking alarm\"}]}}";
        var done = 0;

        KeywordLibManager.Instance.LoadKeywords(() => done++);

        Assert.Equal(1, done);
        Assert.Equal("keywordLibraryManagerQueryFromPlat", socket.LastRequest.Cmd);
        var first = KeywordLibManager.Instance.GetKeyword(1);
        Assert.Equal("smoke", first.Keyword);
        Assert.Equal(2, first.AlarmLevel);
        // The last keyword of a type names the type; an unknown type is shown as its number.
        Assert.Equal("Smoking alarm", KeywordLibManager.Instance.GetAlarmName(5));
        Assert.Equal("9", KeywordLibManager.Instance.GetAlarmName(9));
        Assert.Null(KeywordLibManager.Instance.GetKeyword(3));

        // A later load updates the keyword a caller already holds.
        socket.Reply = r => "{\"status\":0,\"data\":{\"keywords\":[{\"id\":1,\"alarmType\":5,\"keyword\":\"smoking\",\"alarmName\":\"Smoking\"}]}}";
        KeywordLibManager.Instance.LoadKeywords(() => done++);
        Assert.Equal("smoking", first.Keyword);
        Assert.Equal(2, KeywordLibManager.Instance.Keywords.Count);

        // A failed reply and a request that fails keep the library and still call back.
        socket.Reply = r => "{\"status\":1}";
        KeywordLibManager.Instance.LoadKeywords(() => done++);
        socket.Reply = null;
        KeywordLibManager.Instance.LoadKeywords(() => done++);
        Assert.Equal(4, done);
        Assert.Equal("smoking", KeywordLibManager.Instance.GetKeyword(1).Keyword);
    }

    [Fact]
    public void FaceLibraryIsReadPageByPageAndFoundByFaceId()
    {
        var socket = _socket;
        socket.Reply = r => ((QueryDriverInfoLibraryModel)r).Page == 1
            ? "{\"total\":501,\"data\":[" + string.Join(",", Enumerable.Range(0, 500).Select(i => "{\"faceId\":\"f" + i + "\"}")) + "]}"
            : "{\"total\":501,\"data\":[{\"faceId\":\"last\",\"id\":\"7\"}]}";
        var done = 0;

        DriverManager.Instance.LoadDriverInfoLib(() => done++);

        Assert.Equal(1, done);
        Assert.Equal(2, ((QueryDriverInfoLibraryModel)socket.LastRequest).Page);
        Assert.Equal("7", DriverManager.Instance.GetDriverByFaceId("last").Id);
        // The screens look the library up through Driver_PassengerHelper.
        Assert.Same(DriverManager.Instance.GetDriverByFaceId("f0"), Driver_PassengerHelper.GetDriverByFaceId("f0"));
        Assert.Null(DriverManager.Instance.GetPassengerByFaceId("last"));

        // A failed request keeps the library and still calls back.
        socket.Reply = null;
        DriverManager.Instance.LoadDriverInfoLib(() => done++);
        Assert.Equal(2, done);
        Assert.NotNull(DriverManager.Instance.GetDriverByFaceId("last"));
    }
}

/// <summary>
/// The services the code under test fetches from the service locator: a web socket that answers
/// each request with the reply the test sets (null: the request fails).
/// </summary>
public static class TestServices
{
    public static readonly ScriptedSocket Socket = new ScriptedSocket();

    static TestServices()
    {
        var locator = new Locator();
        ServiceLocator.SetLocatorProvider(() => locator);
    }

    private class Locator : ServiceLocatorImplBase
    {
        protected override object DoGetInstance(Type serviceType, string key)
        {
            return serviceType == typeof(IJt808NetService) ? Socket : null;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return new object[0];
        }
    }
}

public class ScriptedSocket : IJt808NetService
{
    public Func<RequestBaseModel, string> Reply { get; set; }

    public RequestBaseModel LastRequest { get; private set; }

    public int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeout = 30000)
        where TRequest : RequestBaseModel
    {
        LastRequest = requestParam;
        var reply = Reply?.Invoke(requestParam);
        if (reply == null)
        {
            failCallback?.Invoke();
            return 1;
        }

        sucCallback(reply);
        return 0;
    }

    public int WebSocketInitialize(string serverIp, int port, bool useSsl, Action<bool> initCallback, Action reconnectCallback = null, Action initFailedCallback = null) => 1;

    public int WebSocketClose() => 0;

    public void SubscribeVehicleGps(List<string> devIds)
    {
    }

    public int SendBytesSynchronism(byte[] rawData) => 1;

    public void UnsubscribeVehicleGps(List<string> devIds)
    {
    }
}
