using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.ViewModel;
using Xunit;

/// <summary>
/// What NewClientWpf.exe's start rests on before a window shows: the shipped app.ini, language
/// files and theme dictionaries (OnStartup exits when one is missing), and the checks the login
/// window runs on the address, port and user before it connects.
/// </summary>
public class StartTests
{
    private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// App.OnStartup with the shipped files beside the exe: UserPrivilegeManager loads
    /// ivmsCfg.xml and lets the normal login window open; Bootstrapper.LoadLangResource and
    /// LoadResources find both files of the language app.ini names in Language/ and, for every
    /// theme id, its compiled dictionary in NewClientWpf.Resource.
    /// </summary>
    [Fact]
    public void ShippedFilesLetTheStartLoadPrivilegesLanguageAndTheme()
    {
        Assert.True(UserPrivilegeManager.Instance.HasXmlPermission("config.normalLogin"));

        var settings = new AppSettingService();
        var langKey = CommonHelper.GetLangResourceKey(settings.GetAppSetting("CONFIG", "LANG", "zh"));
        Assert.True(File.Exists(Path.Combine(BaseDir, "Language", langKey + ".xaml")), langKey);
        Assert.True(File.Exists(Path.Combine(BaseDir, "Language", "ErrorCode-" + langKey + ".xaml")), langKey);

        Assert.True(int.TryParse(settings.GetAppSetting("UI", "THEME", "1"), out int theme));
        var parts = ResourceParts(Assembly.LoadFrom(Path.Combine(BaseDir, "NewClientWpf.Resource.dll")));
        foreach (var themeId in new[] { theme, 1, 2 })
        {
            var url = ThemeHelper.GetThemeXamlUrlByType(themeId);
            Assert.False(string.IsNullOrEmpty(url));
            var part = url.Substring(url.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            Assert.Contains(Path.ChangeExtension(part, ".baml").ToLowerInvariant(), parts);
        }
    }

    /// <summary>
    /// LogInViewModel checks its UserModel before login and its LoginSettingModel before taking a
    /// new address and port; each failure names a text of the shipped language file.
    /// </summary>
    [Fact]
    public void LoginChecksRejectMissingAddressUserAndBadPort()
    {
        Assert.Empty(Errors(new UserModel { ServerIp = "192.0.2.1", LogInPort = 6605, UserName = "admin" }));
        Assert.Equal(new[] { "ServerIpNotEmpty" }, Errors(new UserModel { ServerIp = "", LogInPort = 6605, UserName = "admin" }));
        Assert.Equal(new[] { "UserNameEmpty" }, Errors(new UserModel { ServerIp = "192.0.2.1", LogInPort = 6605, UserName = null }));
        Assert.Equal(new[] { "ServerPortInvalid" }, Errors(new UserModel { ServerIp = "192.0.2.1", LogInPort = 0, UserName = "admin" }));

        Assert.Empty(Errors(new LoginSettingModel { ServerIp = "192.0.2.1", LogInPort = "6605" }));
        Assert.Equal(new[] { "ServerPortNotEmpty" }, Errors(new LoginSettingModel { ServerIp = "192.0.2.1", LogInPort = "" }));
        Assert.Equal(new[] { "ServerPortInvalid" }, Errors(new LoginSettingModel { ServerIp = "192.0.2.1", LogInPort = "65536" }));
        Assert.Equal(new[] { "ServerPortInvalid" }, Errors(new LoginSettingModel { ServerIp = "192.0.2.1", LogInPort = "66o5" }));

        XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        var texts = XDocument.Load(Path.Combine(BaseDir, "Language", "en-US.xaml")).Root.Elements()
            .Select(e => (string)e.Attribute(x + "Key")).ToList();
        foreach (var key in new[] { "ServerIpNotEmpty", "UserNameEmpty", "ServerPortInvalid", "ServerPortNotEmpty" })
        {
            Assert.Contains(key, texts);
        }
    }

    private static string[] Errors(object model)
    {
        var results = new List<ValidationResult>();
        Validator.TryValidateObject(model, new ValidationContext(model), results, true);
        return results.Select(r => r.ErrorMessage).ToArray();
    }

    private static List<string> ResourceParts(Assembly assembly)
    {
        using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
        {
            return reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key).ToList();
        }
    }
}
